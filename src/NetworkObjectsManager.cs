/*
 * Keeps the client's registry of networked world objects, keyed by world ID, and applies
 * world-server messages to them. The message handlers are attached only while the world server is
 * connected: Connected enables them, and OnDisconnected removes them, clears the registry and
 * waits for the next connection. A message about an unknown ID finds no object and triggers a
 * throttled WorldInfoCommand. The reply creates player or NPC characters from prefabs, while spawn
 * messages take assets from pools. The registry and the request queue are static, so every
 * instance shares them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Talteno.Pooling;
using UnityEngine;

public class NetworkObjectsManager : Singleton<NetworkObjectsManager> {

    /// <summary>
    /// Maps each world ID with an outstanding info request to the time it was sent; in this class
    /// an entry is removed only by AskForInfo, once it has expired.
    /// </summary>
    static public Dictionary<int, DateTime>         QueueToServ = new Dictionary<int, DateTime>();


    /// <summary>
    /// Filled by OnWorldInfoReceived and OnSpawnObject, emptied entirely by Clean on disconnect and
    /// one ID at a time by OnComRemoveObject.
    /// </summary>
    static Dictionary<int, INetworkObject>   existingNetworkObjects = new Dictionary<int, INetworkObject>();
    /// <summary>
    /// Each pool used by GetNetworkAssetObjectFromPool is recorded here once.
    /// </summary>
    List<Pool> createdPools = new List<Pool> ();

    [Tooltip("Time to remove the wid from queue that blocks sending woInfoCommand to server to get the object information.")]
    public float                            timeToRemoveFromQueue = 1f;

    public static System.Action<INetworkCharacterObject>        OnCharatcerAdded;

    public PlayerNetworkObject                  playerNetworkObject;
    public NPCNetworkObject                     npcNetworkObject;

    private Pool m_tmpPool;
    private Vector3 spawnCacheRotation;
    private CharacterDTO characterDTO;

    private WorldInfoCommand _worldInfoCommand = new WorldInfoCommand();

    private void Start(){
        NetworkClientManager.Instance.servers[ServerType.World].OnConnected += Connected;
    }

    public override void OnDestroy(){
        base.OnDestroy();
        if(NetworkClientManager.Exists){
            NetworkClientManager.Instance.servers[ServerType.World].OnConnected -= Connected;
        }
    }

    private void Connected (ServerType serverType){    
        Logger.Log("Connected with delay", serverType);
        if(serverType == ServerType.World){
            // Swapping Connected for OnDisconnected stops the handlers from being attached twice
            // if OnConnected fires again while already connected.
            NetworkClientManager.Instance.servers[ServerType.World].OnConnected -= Connected;
            NetworkClientManager.Instance.servers[ServerType.World].OnDisconnected += OnDisconnected;
            SetListeners(true);
        }
    }

    private void OnDisconnected (ServerType serverType)
    {
        if(serverType == ServerType.World){
            // Clean only forgets the registry; the objects themselves are not destroyed here.
            Clean();
            NetworkClientManager.Instance.servers[ServerType.World].OnDisconnected -= OnDisconnected;
            NetworkClientManager.Instance.servers[ServerType.World].OnConnected += Connected;
            SetListeners(false);
        }
    }

    void SetListeners(bool value){
        if(value){
            ComEventSystem.OnMove                       += OnComMove;
            ComEventSystem.OnAttack                     += OnComAttack;
            ComEventSystem.OnWorldInfo                  += OnWorldInfoReceived;
            ComEventSystem.OnAnimation                  += OnComAnimation;
            ComEventSystem.OnRespawn                    += OnComRespawn;
            ComEventSystem.OnRemoveObject               += OnComRemoveObject;
            ComEventSystem.OnSpawnObject                += OnSpawnObject;
            ComEventSystem.OnSkillsInitList             += OnSkillsListReceived;
        }else{
            ComEventSystem.OnMove                       -= OnComMove;
            ComEventSystem.OnAttack                     -= OnComAttack;
            ComEventSystem.OnWorldInfo                  -= OnWorldInfoReceived;
            ComEventSystem.OnAnimation                  -= OnComAnimation;
            ComEventSystem.OnRespawn                    -= OnComRespawn;
            ComEventSystem.OnRemoveObject               -= OnComRemoveObject;
            ComEventSystem.OnSpawnObject                -= OnSpawnObject;
            ComEventSystem.OnSkillsInitList             -= OnSkillsListReceived;
        }
    }

    /// <summary>
    /// A plain lookup that, unlike AskForNetworkObject, never sends an info request; it returns
    /// null for unknown IDs.
    /// </summary>
    public INetworkObject GetNetworkObject(int wid){
        if(existingNetworkObjects.ContainsKey(wid)){
            return existingNetworkObjects[wid];   
        }

        return null;
    }

    #region COMMAND CALLBACKS
    private void OnComAnimation(ComAnimationDTO comAnimation){
        INetworkCharacterObject networkObject = AskForNetworkObject(comAnimation.worldID) as INetworkCharacterObject;
        if(networkObject != null){
            networkObject.TriggerAnimation(comAnimation.animationSpeed, comAnimation.animationIndex);
        }
    }

    private void OnComMove(ComMoveDTO comMoveData){
        // One message can carry positions for many objects; unknown IDs are skipped, and each one
        // triggers its own info request.
        for(int i = 0; i < comMoveData.positions.Count; ++i){
            var positionData = comMoveData.positions[i];
            INetworkCharacterObject networkObject = AskForNetworkObject(positionData.worldID) as INetworkCharacterObject;
            if(networkObject != null){
                networkObject.UpdatePosition(positionData);
            }
        }
    }

    private void OnComAttack(ComAttackDTO comAttackData){
        INetworkCharacterObject networkObject = AskForNetworkObject(comAttackData.attackedData.wid) as INetworkCharacterObject;
        if(networkObject == null){
            return;
        }
        networkObject.health = comAttackData.attackedData.health;
        networkObject.dmg = comAttackData.attackedData.strength;
        networkObject.hitLightEffect.RunLightEffect();

        // The hit effect sits 2 units above the target and 1 unit toward the camera. With the
        // target at (0,0,0) and the camera at (0,10,-10), the direction is (0,0.707,-0.707) and
        // the effect lands at (0,2.707,-0.707).
        var effectPosition = networkObject.transform.position;
        effectPosition.y += 2;
        effectPosition += (Camera.main.transform.position - networkObject.transform.position).normalized;

        // By default the effect faces opposite the target's forward; a known attacker replaces
        // this with the direction from the attacker to the target.
        Quaternion rotation = Quaternion.LookRotation(-networkObject.transform.forward);


        Logger.Log("Attacker: ", comAttackData.attackedData);
        // An attacker ID of 0 or less skips the lookup; a positive but unknown ID triggers an info
        // request and keeps the default rotation.
        if(comAttackData.attackedData.attackerWid > 0) {
            var attacker = AskForNetworkObject(comAttackData.attackedData.attackerWid);
            if(attacker != null) {
                rotation = Quaternion.LookRotation((networkObject.transform.position - attacker.transform.position).normalized);
            }
        }

        //This is a way too simple solution. This cannot be a solution for the future :)
        FXManager.Spawn(FXEffectLibrary.hitEffect, effectPosition, rotation);

        // Only positive animation IDs are played, always at speed 1.
        if(comAttackData.attackedData.animationID > 0){
            networkObject.TriggerAnimation(1, comAttackData.attackedData.animationID);
        }
    }

    private void OnComRespawn(ComRespawnDTO comRespawn){
        INetworkCharacterObject networkObject = AskForNetworkObject(comRespawn.wid) as INetworkCharacterObject;
        if(networkObject != null){
            // A respawn always resets health to 100 and plays the given animation at speed 1.
            networkObject.TriggerAnimation(1, comRespawn.animationID);    
            networkObject.health = 100;
        }
    }

    private void OnComRemoveObject(ComRemoveWorldObjectDTO comRemoveObject){
        Logger.Log("Remove obj wid:" + comRemoveObject.wid);
        // An unknown ID here also triggers an info request through AskForNetworkObject before the
        // method returns.
        INetworkObject networkObject =  AskForNetworkObject(comRemoveObject.wid);
        if(networkObject == null){
            return;
        }
        networkObject.Destroy();
        // Removing the ID lets a later spawn or world info with the same ID register it again.
        existingNetworkObjects.Remove(comRemoveObject.wid);
    }

    private void OnSkillsListReceived(ComSkillListDTO skillsList){
        // Runs as a coroutine because the TelegraphManager may not be in the scene yet.
        StartCoroutine(SetSkillBindings(skillsList));
    }
    #endregion COMMAND CALLBACKS

#region object spawning

    /// <summary>
    /// Throttles info requests for each ID. The first miss sends a WorldInfoCommand, later misses
    /// within timeToRemoveFromQueue send nothing, and the first miss after that only drops the
    /// entry, so the following miss sends again. With 1 second, misses at 0, 0.5, 1.2 and 1.3 s
    /// send, wait, drop and send.
    /// </summary>
    void AskForInfo(int wid){
        if(QueueToServ.ContainsKey(wid)){
            DateTime timeSentToQueue = QueueToServ[wid];
            var timeDifference = DateTime.Now - timeSentToQueue;
            if(timeDifference.TotalSeconds > timeToRemoveFromQueue){
                QueueToServ.Remove(wid);
                Logger.Log("Removing wid from queue", timeDifference.TotalSeconds);
            }
        }   
        else{
            Logger.Log("Adding wid", wid, "To Queue", QueueToServ.Count);
            QueueToServ.Add(wid, DateTime.Now);
            // The same command object is reused; only its wid changes before each send.
            _worldInfoCommand.wid = wid;
            NetworkClientManager.Instance.SendCommandServer(ServerType.World, _worldInfoCommand);
        }
    }

    INetworkObject AskForNetworkObject(int wid){
        if(existingNetworkObjects.ContainsKey(wid)){
            return existingNetworkObjects[wid];
        }
        else
        {
            Logger.Log("GetNetworkObject and AskForInfo" + wid);
            AskForInfo(wid);
        }

        return null;
    }

    void OnWorldInfoReceived(ComWorldInfoDTO comWorldInfo){
        Logger.Log("ComWorldInfoDTO");
        for(int i = 0; i < comWorldInfo.worldObjects.Count; ++i){
            var worldObject = comWorldInfo.worldObjects[i];
            if(existingNetworkObjects.ContainsKey(worldObject.worldID)){
                // An already-known object is skipped; later objects in the same message are still added.
                continue;
            }
            // The object whose userID matches the logged-in credentials' uid becomes the local
            // Player; every other object becomes an NPC.
            NetworkObjectType type = GameData.credentialsData.credentials.uid == worldObject.userID ? NetworkObjectType.Player : NetworkObjectType.NPC;
            INetworkCharacterObject networkObject = CreateCharacterNetworkObject(type, worldObject.position) as INetworkCharacterObject;

            if(type == NetworkObjectType.Player)
            {
                GameData.playerGameInfo.playerWoInfo = worldObject;
                Logger.Log("========== ME >>>>>> uid:" + worldObject.userID + ", wid:" + worldObject.worldID + ", team:" + worldObject.teamID);
            }

            // Until the local player's own object has arrived, the object is not registered: it is
            // destroyed again and asked for later.
            if(GameData.playerGameInfo.playerWoInfo == null){
                networkObject?.Destroy();
                continue;
            }
            // A null result means a prefab was unassigned; the world object is then skipped
            // without being registered.
            if(networkObject != null){
                networkObject.worldObjectInfo = worldObject;
                existingNetworkObjects.Add(worldObject.worldID, networkObject);
                // OnCharatcerAdded subscribers are notified only after the object is in the
                // registry, so lookups made from their handlers find it.
                OnCharatcerAdded?.Invoke(networkObject);
            }
        }
    }

    private void OnSpawnObject(ComSpawnDTO comSpawn){
        Logger.Log("Spawning: " + comSpawn);
        // Only the yaw comes from the message; x and z are set to 0 each time because the cached
        // vector is reused across spawns.
        spawnCacheRotation.x = 0;
        spawnCacheRotation.y = comSpawn.rotation;
        spawnCacheRotation.z = 0;
        NetworkAsset networkObject = GetNetworkAssetObjectFromPool(comSpawn.assetName) as NetworkAsset;
        if(networkObject != null){
            networkObject.worldID = comSpawn.worldID;
            networkObject.SetPositionData(comSpawn.position, Quaternion.Euler(spawnCacheRotation));

            if(comSpawn.spawnTween != null)
            {
                networkObject.spawnTweenDTO = comSpawn.spawnTween;
            }

            // Dictionary.Add throws if this world ID is already registered.
            existingNetworkObjects.Add(comSpawn.worldID, networkObject);
        }
        else{
            Logger.Log("MISSING " + comSpawn.assetName);
        }
    }
    #endregion object spawning

    INetworkObject CreateCharacterNetworkObject(NetworkObjectType type, PositionDTO positionData){
        Logger.Log(type);
        // Both prefabs must be assigned; if either is missing, no character of any type is
        // created.
        if(playerNetworkObject == null || npcNetworkObject == null){
            return null;
        }

        switch(type){
            case NetworkObjectType.Player:{
                return Instantiate(playerNetworkObject, positionData.position, Quaternion.Euler(positionData.rotation));
            }
            case NetworkObjectType.NPC: {
                return Instantiate(npcNetworkObject, positionData.position, Quaternion.Euler(positionData.rotation));
            }
        }
        return null;
    }

    private INetworkObject GetNetworkAssetObjectFromPool(string assetName)
    {
        Logger.Log("Resources: SpawnAssets/" + assetName);
        // The prefab is loaded from Resources under Paths.Resources.SpawnAssets plus the asset
        // name; a missing asset returns null, and OnSpawnObject logs it.
        NetworkAsset spawnAsset = Resources.Load<NetworkAsset>(Paths.Resources.SpawnAssets + assetName);
        if(spawnAsset == null)
        {
            return null;
        }

        // PoolManager returns the pool for this prefab, and the object is taken from that pool
        // rather than instantiated.
        m_tmpPool = PoolManager.GetPool(spawnAsset);
        if(!createdPools.Contains (m_tmpPool)) {
            createdPools.Add(m_tmpPool);
        }
        return m_tmpPool.Spawn<NetworkAsset> (false);
    }

    IEnumerator SetSkillBindings(ComSkillListDTO skillsList){
        var telegraphManager = FindObjectOfType<TelegraphManager>();

        // Polls every 0.05 s plus one frame, with no time limit, until a TelegraphManager exists,
        // then hands it the skill list.
        while(telegraphManager == null){
            yield return new WaitForSeconds(0.05f);
            telegraphManager = FindObjectOfType<TelegraphManager>();
            yield return null;
        }
        telegraphManager.skillsBindings = skillsList;
    }

    private void Clean(){
        existingNetworkObjects.Clear();
    }
}
