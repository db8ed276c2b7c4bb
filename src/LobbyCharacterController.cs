/*
 * Drives the lobby player character. At Start it removes any model already under it, enables input
 * and loads the selected character's model through ModelLoader, reloading whenever the selection
 * changes. Each frame it moves through the Movement component using camera-relative input, unless
 * the lobby UI view is active. It also applies drag rotation and raises OnAnimationChange when
 * layer 0's current state changes. Each loaded model replaces the previous one, is zeroed under
 * this object and is hooked to auto-motion, the camera and a new FootSteps component.
 */
using UnityEngine;
using Talteno.Extensions;
using UnityEngine.EventSystems;
using System;

public class LobbyCharacterController : MonoBehaviour
{
    public SoundLibraryKey choosingSound;

    public Action<int> OnAnimationChange;

    int m_playedAnimation;
    int m_currentAnimation;

    Transform m_outerPositionTransform;

    GameObject m_modelGameObject;

    public bool applyRootMotion
    {
        get { return animator.applyRootMotion; }
        set
        {
            //Make sure character is at same position before change root motion
            animator.transform.localPosition = Vector3.zero;
            animator.transform.localRotation = Quaternion.identity;

            // The reset happens before switching, so the model is back on its parent's origin in
            // both modes.
            animator.applyRootMotion = value;
        }
    }

    protected Movement movement
    {
        get
        {
            if (_movement == null)
            {
                _movement = GetComponent<Movement>();
            }
            return _movement;
        }
    }

    protected Animator animator
    {
        get
        {
            if (_animator == null)
            {
                _animator = GetComponentInChildren<Animator>();
            }
            return _animator;
        }
    }

    protected AutoMotionAnimation autoMotion
    {
        get
        {
            if (_autoMotion == null)
            {
                _autoMotion = GetComponent<AutoMotionAnimation>();
            }
            return _autoMotion;
        }
    }

    protected IsometricCamera camera
    {
        get
        {
            if (_camera == null)
            {
                _camera = Camera.main.GetComponent<IsometricCamera>();
            }
            return _camera;
        }
    }

    PointerEventData m_rotationEventData;


    Movement _movement;
    Animator _animator;
    AutoMotionAnimation _autoMotion;
    IsometricCamera _camera;

    void Start()
    {
        if (camera != null)
        {
            camera.SetTarget(transform);
        }

        if (animator != null)
        {
            // Once destroyed, the cached _animator compares equal to null, so the lazy getter
            // later finds the newly loaded model's Animator.
            Destroy(animator.gameObject);
        }
        //load charcter
        AwsomeRewiredManager.Instance.active = true;
        LoadSelectedCharacter();
        // Subscribed after the first load and removed in OnDestroy, so a destroyed controller
        // never receives selection callbacks.
        GameData.characterData.OnSelectedCharacterChange += OnSelectedCharacterChange;
    }

    void OnDestroy()
    {
        GameData.characterData.OnSelectedCharacterChange -= OnSelectedCharacterChange;
    }

    private void OnSelectedCharacterChange(CharacterDTO character)
    {
        LoadSelectedCharacter();
    }

    void LoadSelectedCharacter()
    {
        LoadCharacter(GameData.characterData.selectedCharacter);
    }

    void Update()
    {
        if (movement != null)
        {
            // The direction is fully normalized, so any nonzero tilt moves at full speed. While
            // the lobby UI view is active, no move call is made at all.
            if (!AreaUI.LobbyUIViews.Instance.active)
                movement.ApplyMove(Camera.main.transform.RelativeDirectionV3(AwsomeRewiredManager.Instance.moveAxis).normalized);
        }

        if (m_rotationEventData != null)
        {
            transform.rotation = Quaternion.AngleAxis(transform.eulerAngles.y - m_rotationEventData.delta.x * 0.5f, Vector3.up);
        }

        //check if animation has changed and fire event
        if (animator != null)
        {
            // Comparing against the last seen hash makes the event fire once per state change.
            // m_currentAnimation starts at 0, so the first nonzero state also fires.
            m_playedAnimation = animator.GetCurrentAnimatorStateInfo(0).shortNameHash; ;
            if (m_currentAnimation != m_playedAnimation)
            {
                m_currentAnimation = m_playedAnimation;

                if (OnAnimationChange != null)
                    this.OnAnimationChange(m_currentAnimation);
            }
        }
    }

    public void OnRotationDown(PointerEventData data)
    {
        m_rotationEventData = data;
    }

    public void OnRotationUp(PointerEventData data)
    {
        m_rotationEventData = null;
    }

    /// <summary>
    /// A pending stop trigger is cleared so it cannot cancel the new run. The animationID is set
    /// before runAnimation so the transition reads the chosen ID.
    /// </summary>
    public void PlayAnimation(int animationID)
    {
        animator.ResetTrigger(AnimationParamsID.stopAnimation);
        animator.SetInteger(AnimationParamsID.animationID, animationID);
        animator.SetTrigger(AnimationParamsID.runAnimation);
        Logger.Log("PlayAnimation", animationID);
    }

    public void StopAnimation()
    {
        animator.SetTrigger(AnimationParamsID.stopAnimation);
    }

    public void SetPositiontransform(Transform outer)
    {
        if (autoMotion != null)
        {
            autoMotion.enabled = outer == null;
        }
        if (animator != null)
        {
            animator.SetFloat(AnimationParamsID.motion, 0);
        }

        m_outerPositionTransform = outer;
        if (m_outerPositionTransform != null)
        {
            transform.position = m_outerPositionTransform.position;
            transform.rotation = m_outerPositionTransform.rotation;
        }
    }

    public void LoadCharacter(CharacterDTO character)
    {
        // ModelLoader passes the cached or freshly loaded prefab to OnModelLoaded, which
        // instantiates it as a child of this object.
        ModelLoader.Load(character, OnModelLoaded);
    }

    void OnModelLoaded(GameObject prefab)
    {
        InitializeModel(Instantiate(prefab, transform.position, transform.rotation, transform));
    }

    void InitializeModel(GameObject model)
    {
        // The choosing sound plays on every model swap, including the first load at Start.
        AudioManager.Instance.PlaySFXGUI(SoundLibrary.GetClip(choosingSound));

        // Destroy previous player gameobject
        if (m_modelGameObject != null)
        {
            // DestroyImmediate covers edit mode, where Destroy cannot be used.
            if (Application.isPlaying)
                Destroy(m_modelGameObject);
            else
                DestroyImmediate(m_modelGameObject);
        }

        // Store new player gameObject
        if (model != null)
        {
            model.transform.localPosition = Vector3.zero;
            model.transform.localRotation = Quaternion.identity;


            m_modelGameObject = model;
            Animator animator = model.GetComponent<Animator>();
            autoMotion.animator = animator;


            if (camera != null)
            {
                camera.SetTarget(transform);
            }
            // Each new model gets its own FootSteps, which is removed together with the model when
            // it is replaced.
            model.AddComponent<FootSteps>();
        }
    }
}
