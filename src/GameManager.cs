/*
 * Drives the client's startup and scene flow. It waits one second, connects to the master server
 * and sends an init command; when the server answers, it initializes GameData and opens the login
 * popup. A successful login loads asset bundles on the first time, then the hideout scene. A
 * world-enter message loads the map, connects to the world server and sends a world-enter command.
 * Disconnect handlers either retry the master connection or return to the hideout when the world
 * server drops.
 */
using System.Collections;
using System.Collections.Generic;
using Talteno.UI;
using DG.Tweening;
using UnityEngine;
using UnityToolbag;

public class GameManager : Singleton<GameManager> {
     
    #region PROPERITES & FIELDS
    /// <summary>
    /// Set by the first successful login and not cleared here; it decides both whether assets are
    /// initialized and which kind of master reconnect runs.
    /// </summary>
    public static           bool                          Inited;    
    public static  System.Action                          OnInitializingStart;
    public static  System.Action                          OnInitializingComplete;
    public static  System.Action<GameState>               OnGameStateChange;
    public static  System.Action<float, int, int>         OnMapLoadingProgress;

    public static System.Action<ServerType> WorldConnectCallback;

    public int targetFrameRate = 30;
   

    private Initializator   _initializator;

    private LoginPopup      _loginPopup;
    private GameState       _gameState      = GameState.Login;
    #endregion PROPERITES & FIELDS

    #region PROPERITES
    protected Initializator initializator{
        get{
            if(_initializator == null){
                _initializator = GetComponentInChildren<Initializator>();
            }
            return _initializator;
        }
    }

    protected LoginPopup loginPopup{
        get{
            if(_loginPopup == null){
                _loginPopup = PopupManager.Instance.GetPopup<Talteno.UI.LoginPopup>();
            }
            return _loginPopup;
        }
    }

    public GameState gameState{
        get{
            return _gameState;
        }
        // Private setter that raises OnGameStateChange on every assignment, even when the value
        // does not change.
        private set{
            _gameState = value;
            OnGameStateChange?.Invoke(_gameState);
        }
    }
    #endregion PROPERITES

    #region INIT SEQUENCE

    #region UNITY
    void Start() {
        Application.runInBackground                 = true;
        Screen.sleepTimeout                         = SleepTimeout.NeverSleep;
        Application.backgroundLoadingPriority       = ThreadPriority.High;

        // Kept in a static delegate so this handler can be passed to ConnectToServer for the world
        // server; the server type argument is ignored.
        WorldConnectCallback = (serverType) => {
            OnConnectedToWorldServer();
        };

        Application.targetFrameRate                 = targetFrameRate;

        // The manager must survive scene loads, because LoadHideOut and OnWorldEnter replace the
        // whole scene in Single mode.
        DontDestroyOnLoad(this);
        ComEventSystem.OnInit                       += OnInit;
        NetworkClientManager.Instance.servers[ServerType.Master].OnDisconnected    += OnMasterServerDisconnected;
        NetworkClientManager.Instance.servers[ServerType.Master].OnConnectionError += OnMasterServerDisconnected;
        NetworkClientManager.Instance.servers[ServerType.World].OnDisconnected     += OnWorldServerDiconnect;
        OnInitializingStart?.Invoke();
        
        // Called last, after every subscription above, so the init reply and any disconnect events
        // find their handlers already attached.
        TryToConnect();
    }

    private void TryToConnect()
    {
        Logger.Log("TryToConnect()");
        StartCoroutine(proc_TryToConnect(SendInitCommand));
    }

    private void TryReConnect()
    {
        Logger.Log("TryToReconnect()");
        StartCoroutine(proc_TryToConnect(LoginToMasterServer));
    }

    /// <summary>
    /// Waits one second and then starts the master connection; onComplete runs when the connection
    /// callback fires, not when this coroutine ends.
    /// </summary>
    IEnumerator proc_TryToConnect(System.Action onComplete = null)
    {
        yield return new WaitForSeconds(1);
        ConnectToMasterServer(onComplete);
        yield return null;
    }

    private void SendInitCommand()
    {
        NetworkClientManager.Instance.SendCommandServer(ServerType.Master, new InitCommand());   
    }
    #endregion UNITY

    /// <summary>
    /// Detaches the three server handlers added in Start, so the connection objects stop calling
    /// into this instance.
    /// </summary>
    public override void OnDestroy(){
        NetworkClientManager.Instance.servers[ServerType.Master].OnDisconnected    -= OnMasterServerDisconnected;
        NetworkClientManager.Instance.servers[ServerType.Master].OnConnectionError -= OnMasterServerDisconnected;
        NetworkClientManager.Instance.servers[ServerType.World].OnDisconnected     -= OnWorldServerDiconnect;
    }

    private void OnMasterServerDisconnected(ServerType serverType){
        Logger.Log("OnMasterServerDisconnected");
        // Returns early when off the main thread or outside play mode, because the popup and
        // reconnect work below touches Unity objects that need the main thread.
        if( (!Dispatcher.isMainThread) || !Application.isPlaying){
            return;
        }

        if(serverType == ServerType.Master){
            // Before the first login, the full connect-and-init path runs again; after it, the
            // reconnect logs in again with the stored credentials.
            if(!Inited)
            {
                PopupManager.CheckConnection(TryToConnect);   
            }
            else
            {
                PopupManager.CheckConnection(TryReConnect);
            }
        }
    }

    private void OnWorldServerDiconnect(ServerType serverType){
        if( (!Dispatcher.isMainThread) || !Application.isPlaying){
            return;
        }
        if(serverType == ServerType.World){
            // The world UI is cleared before the hideout scene replaces the map.
            WorldCanvas.HideAndClean();
            LoadHideOut();
        }
    }

    private void OnInit(ComInitDTO comInit){
        Logger.Log("OnInit");
        // Unsubscribes itself first, so a later init message cannot run GameData initialization a
        // second time.
        ComEventSystem.OnInit                      -= OnInit;
        // GameData is the only initializable; OnGameDataInitialized runs after its coroutine
        // finishes.
        initializator.Initialize(new IInitializable[]{GameData.Instance}, comInit, OnGameDataInitialized);
    }


    private void OnGameDataInitialized(){
        // Runs once, because OnInit detaches itself, so the handlers below are added only a single
        // time.
        SetListeners();

        OnInitializingComplete?.Invoke();

        loginPopup.Open(false);
    }

    void SetListeners(){
        ComEventSystem.OnRegisterSuccess            += (data)=>{
            CredentialsDTO credentials = new CredentialsDTO();
            credentials.token = data.token;
        };

        ComEventSystem.OnRegisterError              += (error) => {
            Logger.Log(error);
        };

        ComEventSystem.OnLoginError                 += (error) => {
            PopupManager.Instance.FadeOut();
            Logger.Log(error);
        };
        ComEventSystem.OnWorldEnter                 += OnWorldEnter;
        ComEventSystem.OnLoginSuccess               += OnLoginSucces;
    }

    private void OnLoginSucces(ComLoginDTO login){
        //Close the login popup
        loginPopup.Close(false);

        //Load assets
        if(!GameManager.Inited)
        {
            // Asset bundles are set up only on the first login, and the hideout scene loads from
            // the Init callback; later logins after a reconnect do not reload it here.
            AssetManager.Init(ServerConfig.UrlAssetBundles, LoadHideOut);
        }

        // Set after the check above so that the first login still sees false.
        GameManager.Inited = true;   
    }
    #endregion INIT SEQUENCE

    private void LoadHideOut(){
        // Single mode replaces every loaded scene; the init canvas is hidden only after the
        // hideout has finished loading.
        AssetManager.LoadSceneAsync("hideout01", HideInitCanvas, UnityEngine.SceneManagement.LoadSceneMode.Single);
    }

    private void HideInitCanvas(){
        InitCanvas.Hide();
    }

    #region SERVER

    #region CONNECT TO SERVERS
    private void ConnectToMasterServer(){
        ConnectToMasterServer(null);
    }

    private void ConnectToMasterServer(System.Action callback){
            try
            {
                // The captured callback is cleared after its first call, so onComplete runs at
                // most once even if this lambda is invoked again.
                NetworkClientManager.Instance.ConnectToServer(ServerType.Master, GameData.serverData.masterServerSettings, (serverType)=> {
                    callback?.Invoke();
                    callback = null;
                });   
            }
            catch(System.Exception e)
            {
                // An exception thrown while starting the connection is only logged; onComplete is
                // not called and nothing here schedules a retry.
                Debug.Log("+++++++ Game manager exception");
                Debug.Log(e.Message);
            }
    }
    #endregion CONNECT TO SERVERS

    #region LOGIN COMMAND
    public void LoginToMasterServer(){
        LoginToMasterServer(GameData.credentialsData.credentials);
    }

    public void LoginToMasterServer(CredentialsDTO credentials){
        Logger.Log("Logging into the master serevr");
        // The fade stays on screen until a login error or OnConnectedToWorldServer fades it out.
        PopupManager.Instance.FadeIn(0.3f);
        LoginCommand command = new LoginCommand(GameData.serverData.masterServerSettings.Version, credentials);
        Logger.Log("SendCommandServer", command);
        NetworkClientManager.Instance.SendCommandServer(ServerType.Master, command);
   }
    #endregion LOGIN COMMAND

    public void Register(CredentialsDTO credentials, CountryDTO countryDTO){
        RegisterCommand commandRegister = new RegisterCommand(credentials, countryDTO);
        NetworkClientManager.Instance.SendCommandServer(ServerType.Master, commandRegister);
    }

    private void OnWorldEnter(ComWorldEnterDTO worldEnterData){
        Logger.Log(worldEnterData.ToString());
        // Clearing the local player's world info makes NetworkObjectsManager discard world objects
        // until the player's own object arrives on the new map.
        GameData.playerGameInfo.playerWoInfo = null;
        LoadingScreen.SetAndOpen(worldEnterData.mapName, worldEnterData.matchType.ToString());
 
        // The world canvas setup and the world-server connection both wait until the map scene has
        // finished loading.
        AssetManager.LoadSceneAsync(worldEnterData.mapName, ()=>{
            LoadWorldCanvas(worldEnterData);
        },
            UnityEngine.SceneManagement.LoadSceneMode.Single);
    }

    private void LoadWorldCanvas(ComWorldEnterDTO worldEnterData){

        WorldCanvas.setMap(worldEnterData);

        NetworkClientManager.Instance.ConnectToServer(ServerType.World, worldEnterData.serverSettings, WorldConnectCallback);
    }

    private void OnConnectedToWorldServer(){
        Logger.Log("Send OnConnectedToWorldServer");
        DOTween.KillAll();
        WorldEnterCommand cmd = new WorldEnterCommand(GameData.credentialsData.credentials);
        NetworkClientManager.Instance.SendCommandServer(ServerType.World, cmd);
        PopupManager.Instance.FadeOut();
    }

    private void OnMapProgress(float progress, int bytesDownloaded, int allBytes){
        OnMapLoadingProgress?.Invoke(progress, bytesDownloaded, allBytes);
    }
    #endregion SERVER   


    #region ENUMS & STRUCTS
    public enum GameState{
        Login   = 0,
        Lobby,
        Playing
    }
    #endregion ENUMS & STRUCTS
}
