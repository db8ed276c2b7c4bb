/*
 * Debug player rig. Each frame it reads the move axis from the input manager, turns it into a
 * camera-relative world direction and hands it to the attached Movement component. While rotation
 * event data is stored, it spins the character about the vertical axis. A model found under the
 * object at Start is parented, zeroed, wired to the auto-motion animation and set as the camera
 * target. SetPositiontransform snaps the rig onto an outside transform and disables auto-motion
 * while one is set. Components are looked up lazily and cached.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using Talteno.Extensions;

public class DebugCharacter : MonoBehaviour
{
	Transform m_outerPositionTransform;

	[SerializeField]
	GameObject m_modelGameObject;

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

	public void LoadPlayer(CharacterDTO character)
	{
		LoadPlayer(character.id);
	}

	public void LoadPlayer(string characterID)
	{
	}

	void OnModelLoaded(GameObject prefab)
	{
		// Destroy previous player gameobject
		if (m_modelGameObject != null)
		{
			if (Application.isPlaying)
				Destroy(m_modelGameObject);
			else
				DestroyImmediate(m_modelGameObject);
		}

		GameObject model = Instantiate(prefab);

		InitializeModel(model);
	}

	[HideInInspector]
	public List<AvatarData> list = new List<AvatarData>();
	void InitializeModel(GameObject model)
	{


		model.transform.SetParent(transform);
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
		}
	}

	public bool showCharacters;
	void Start()
	{
		if (camera != null)
		{
			camera.SetTarget(transform);
		}

		// Only when no model was assigned in the Inspector is the child Animator's object adopted
		// as the model.
		if (m_modelGameObject == null && animator != null)
		{
			m_modelGameObject = animator.gameObject;
			InitializeModel(m_modelGameObject);
		}
	}

	void OnRotationDown(PointerEventData data)
	{
		m_rotationEventData = data;
	}

	void OnRotationUp()
	{
		m_rotationEventData = null;
	}

	void Update()
	{
		Vector2 axis = AwsomeRewiredManager.Instance.moveAxis;
		// The axis is clamped to unit length so diagonal input is not faster, while smaller analog
		// values pass through unchanged to scale speed.
		if (axis.magnitude > 1)
			axis.Normalize();
		Vector3 direction = Camera.main.transform.RelativeDirectionV3(axis);

		if (movement != null)
			movement.ApplyMove(direction);

		if (m_rotationEventData != null)
		{
			// Each frame the stored event's horizontal delta turns yaw by half its value in
			// degrees. Pitch and roll are reset to zero.
			transform.rotation = Quaternion.AngleAxis(transform.eulerAngles.y - m_rotationEventData.delta.x * 0.5f, Vector3.up);
		}
	}

	public void SetPositiontransform(Transform outer)
	{
		if (autoMotion != null)
		{
			// Auto-motion stays enabled only while no outer transform is set. The motion parameter
			// is zeroed in either case.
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
}
