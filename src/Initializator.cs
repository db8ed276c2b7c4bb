/*
 * Runs IInitializable coroutines on this MonoBehaviour, either one object or an array in order,
 * and each must finish before the next starts. The whole run can be timed with a Stopwatch, and
 * the completion callback is invoked at the end. GameManager uses it to initialize GameData before
 * the login popup opens.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Diagnostics;

using Debug = UnityEngine.Debug;

public class Initializator : MonoBehaviour {
    [Tooltip("Should the time of initialization be mesured?")]
    public bool                 mesureTime          = true;

    /// <summary>
    /// Shared by both overloads; a new Stopwatch is created for each run when mesureTime is on.
    /// </summary>
    private Stopwatch           watch;
    public void Initialize(IInitializable toInitialize, ComInitDTO initData, System.Action OnCompoleteCallback = null){
        StartCoroutine(InitializeByCoroutine(toInitialize, initData, OnCompoleteCallback));
    }

    public void Initialize(IInitializable[] toInitialize, ComInitDTO initData, System.Action OnCompoleteCallback = null){
        StartCoroutine(InitializeByCoroutine(toInitialize, initData, OnCompoleteCallback));
    }

    IEnumerator InitializeByCoroutine(IInitializable toInitialize, ComInitDTO initData, System.Action OnCompoleteCallback = null){
        Logger.Log("Initialize");

        if(mesureTime){
            watch = new Stopwatch();
            watch.Start();
        }

        // Yielding the started coroutine suspends this one until the initializable's own coroutine
        // has completed.
        yield return StartCoroutine(toInitialize.Initialize(initData));

        if(mesureTime){
            watch.Stop();
            Logger.Log("Initialized in: " + watch.Elapsed.TotalMilliseconds + " miliseconds");
        }
    

        OnCompoleteCallback?.Invoke();
    }

    IEnumerator InitializeByCoroutine(IInitializable[] toInitialize, ComInitDTO initData, System.Action OnCompoleteCallback = null){
        Logger.Log("Initialize");

        if(mesureTime){
            watch = new Stopwatch();
            watch.Start();
        }
        
        int count = toInitialize.Length;
        // Element i+1 starts only after element i's coroutine ends. With an empty array nothing
        // yields, so the callback runs at once inside the Initialize call.
        for(int i = 0; i < count; ++i){
            Logger.Log("Initialing: ", toInitialize[i].ToString(), initData);
            yield return StartCoroutine(toInitialize[i].Initialize(initData));
        }

        if(mesureTime){
            watch.Stop();
            Logger.Log("Initialized in: " + watch.Elapsed.TotalMilliseconds + " miliseconds");
        }
    
        OnCompoleteCallback?.Invoke();
    }
}
