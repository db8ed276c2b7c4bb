using System;
using UnityEngine;

/// <summary>
/// A character in the match. Its prefab root carries this component with the Animator, AnimationProxy,
/// NetworkMovement, HitLightEffect and the other character scripts; the model is loaded as a child
/// once worldObjectInfo names the avatar.
/// </summary>
public class CharacterNetworkObject : MonoBehaviour, INetworkCharacterObject
{
    [SerializeField]
    private Color32 damageColor = new Color32(255, 64, 64, 255);

    /// <summary>
    /// Raised once the model has been placed, after ModelLoaded and renderers are set.
    /// </summary>
    public Action OnModelLoaded;

    public bool ModelLoaded { get; private set; }

    /// <summary>
    /// The model's renderers; empty until the model has loaded.
    /// </summary>
    public Renderer[] renderers { get; private set; } = new Renderer[0];

    public SelectionTelegraph selectionTelegraph { get; set; }

    /// <summary>
    /// Last health sent by the server; full (100) until the first.
    /// </summary>
    public short health { get; set; } = 100;

    private WorldCharacterObjectInfoDTO _worldObjectInfo;
    /// <summary>
    /// Setting it keeps a copy (the message's rows are reused) and loads the model of its avatarID.
    /// </summary>
    public WorldCharacterObjectInfoDTO worldObjectInfo
    {
        get { return _worldObjectInfo; }
        set
        {
            _worldObjectInfo = value.Clone();
            ModelLoader.Load(value.avatarID, OnModelPrefabLoaded);
        }
    }

    /// <summary>
    /// The local player, or a member of the local player's team (team 0 is no team).
    /// </summary>
    public bool isMeOrFriend
    {
        get
        {
            return _worldObjectInfo != null && (GameData.isMyUID(_worldObjectInfo.userID)
                || (_worldObjectInfo.teamID != 0 && GameData.isMyTeam(_worldObjectInfo.teamID)));
        }
    }

    /// <summary>
    /// Floating damage number over the character.
    /// </summary>
    public short dmg
    {
        set
        {
            if (hpUI != null)
            {
                hpUI.SetHp(transform.position, value.ToString(), damageColor);
            }
        }
    }

    FighterFX _chFighter;
    public FighterFX chFighter
    {
        get
        {
            if (_chFighter == null)
            {
                _chFighter = GetComponentInChildren<FighterFX>();
            }
            return _chFighter;
        }
    }

    HitLightEffect _hitLightEffect;
    public HitLightEffect hitLightEffect
    {
        get
        {
            if (_hitLightEffect == null)
            {
                _hitLightEffect = GetComponent<HitLightEffect>();
            }
            return _hitLightEffect;
        }
    }

    AnimationProxy _animationProxy;
    AnimationProxy animationProxy
    {
        get
        {
            if (_animationProxy == null)
            {
                _animationProxy = GetComponent<AnimationProxy>();
            }
            return _animationProxy;
        }
    }

    NetworkMovement _movement;
    NetworkMovement movement
    {
        get
        {
            if (_movement == null)
            {
                _movement = GetComponent<NetworkMovement>();
            }
            return _movement;
        }
    }

    CharacterStateManager _stateManager;
    CharacterStateManager stateManager
    {
        get
        {
            if (_stateManager == null)
            {
                _stateManager = GetComponentInParent<CharacterStateManager>();
            }
            return _stateManager;
        }
    }

    /// <summary>
    /// One shared damage display, found in the scene on first use.
    /// </summary>
    static HPUIComponent _hpUI;
    static HPUIComponent hpUI
    {
        get
        {
            if (_hpUI == null)
            {
                _hpUI = FindObjectOfType<HPUIComponent>();
            }
            return _hpUI;
        }
    }

    public void TriggerAnimation(float speed, short id)
    {
        animationProxy.RunAnimation(id, speed);
    }

    /// <summary>
    /// Moves and turns through NetworkMovement; the state the server sends with the position
    /// (a CharacterState value) goes to the CharacterStateManager.
    /// </summary>
    public void UpdatePosition(PositionDTO positionData)
    {
        movement.ApplyMove(positionData.position);
        movement.ApplyRotation(positionData.rotation);
        if (stateManager != null && stateManager.characterState != (CharacterState)positionData.state)
        {
            stateManager.characterState = (CharacterState)positionData.state;
        }
    }

    public void Destroy()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// The model goes under this object and its controller moves to this object's Animator, so
    /// animation events reach AnimationProxy and TrailEffectHandler here.
    /// </summary>
    void OnModelPrefabLoaded(GameObject prefab)
    {
        var model = Instantiate(prefab, transform.position, transform.rotation, transform);
        var animator = GetComponent<Animator>();
        var modelAnimator = model.GetComponent<Animator>();
        if (animator != null && modelAnimator != null)
        {
            animator.runtimeAnimatorController = modelAnimator.runtimeAnimatorController;
            Destroy(modelAnimator);
        }
        var autoMotion = GetComponent<AutoMotionAnimation>();
        if (autoMotion != null)
        {
            autoMotion.animator = animator;
        }

        renderers = model.GetComponentsInChildren<Renderer>();
        ModelLoaded = true;
        OnModelLoaded?.Invoke();
    }
}
