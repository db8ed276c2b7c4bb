/*
 * Once per frame, in LateUpdate, casts a ray from the main camera through the mouse position.
 * While the left button is held on a hit in the chosen layers, and the pointer is not over UI, it
 * sends an attack or move command to the world server.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ClearCoursor : MonoBehaviour {
    
    public LayerMask layers;
    
    //private Variable
    private Camera _projectionCamera;
    /// <summary>
    /// Both command objects are reused on every send; only the move command's data is refreshed,
    /// with the hit point, before each send.
    /// </summary>
    private MoveCommand m_moveCommand = new MoveCommand();
    private AttackCommand m_attackCommand = new AttackCommand();

    //protected functions
    protected Camera projectionCamera{
        get{
            // Camera.main is cached on first use and looked up again only when the cached camera
            // is null or destroyed.
            if(_projectionCamera == null){
                _projectionCamera = Camera.main;
            }
            return _projectionCamera;
        }
    }


    void LateUpdate()
    {
        Reproject(projectionCamera.ScreenPointToRay(Input.mousePosition), Mathf.Infinity, projectionCamera.transform.up);
    }

    void Reproject(Ray Ray, float CastLength, Vector3 ReferenceUp)
    {
        RaycastHit hit;
        bool hasResult = Physics.Raycast(Ray, out hit, Mathf.Infinity, layers.value);

        // if result     
        if (hasResult && !EventSystem.current.IsPointerOverGameObject()) {
            int layer = hit.collider.gameObject.layer;
            if (Input.GetMouseButton(0))
            {
                // A hit on layer 9 sends the attack command; a hit on any other selected layer
                // sends a move to the hit point.
                if(layer == 9){
                    NetworkClientManager.Instance.SendCommandServer(ServerType.World, m_attackCommand);          
                }
                else{
                    m_moveCommand.UpdateData(hit.point);
                    NetworkClientManager.Instance.SendCommandServer(ServerType.World, m_moveCommand);          
                }
            }
        }
    }
}
