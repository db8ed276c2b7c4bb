/*
 * Runs one consumer loop over the parent's shared GE queue. Each message id becomes a command
 * class name, and an instance is created by reflection on first use and cached per id. Its Execute
 * then gets the parent and the decoded values.
 */
using System.Collections;
using System.Collections.Concurrent;
using System;
using System.Collections.Generic;

public class JalveviaClientWorker {
    private uThoreClient _parent;
    private int nr = -1;
    private BlockingCollection<GE> _Queue;
    /// <summary>
    /// Belongs to this worker alone, so a command object is reused only within this thread.
    /// </summary>
    private Dictionary<short, COM> ReUseCOM ;
    private bool isChildServer;

    public JalveviaClientWorker(uThoreClient parent, int nr) {
        this._parent = parent;
        this.nr = nr;
        this._Queue = this._parent._Queue;
        this.isChildServer = this._parent.isChildServer;
        ReUseCOM = new Dictionary<short, COM>();
    }

    public void Proccess() {
        try {
            this.Log("Started");

            while (_parent.isActive()) {
                try {
                    GE ge;
                    
                    // The one-second timeout lets the loop recheck isActive rather than block
                    // forever on an empty queue.
                    if (!this._Queue.TryTake(out ge, TimeSpan.FromSeconds(1))) {
                        continue;
                    }

                    ArrayList data = ge.AL;
                    Int16 pid = ge.PID;

                    // Example: id 1003 becomes comLogin, or ccomLogin when isChildServer is set.
                    // An unregistered id throws here; the error is logged and the loop goes on.
                    string cmdname =   (this.isChildServer ? "c" : "")  + "com" + GE.pid2com(pid);
                    COM cmd = null;
                    
                    if (ReUseCOM.ContainsKey(pid)) {
                        cmd =  ReUseCOM[pid];
                    } else {
                        // The true flag makes Type.GetType throw when no class has that name.
                        cmd = (COM) Activator.CreateInstance(Type.GetType(cmdname,true));

                        ReUseCOM.Add(pid,cmd);
                    }
                    
                    if (cmd != null) {
                        cmd.Execute(_parent, data);
                    } else {
                        this.Log("com "+ cmdname +" is null :(");
                    }
                } catch (Exception ex) {
                    this.Log(ex.ToString());
                }


            }
            this.Log("Stoped");
        } catch (Exception ex) {
            this.Log(ex.ToString());
        }
    }


    public void Log(string text) {
        this._parent.Log("Thread" + this.nr + ": " + text);
    }
}
