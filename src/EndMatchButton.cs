/*
 * A button that, after the normal click handling, disconnects the client from the world server.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class EndMatchButton : Button {
    public override void OnPointerClick(PointerEventData eventData) {
        base.OnPointerClick(eventData);
        Singleton<NetworkClientManager>.Instance.servers[ServerType.World].Disconnect();
    }
}
