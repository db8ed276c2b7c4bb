/*
 * A button that asks for yes/no confirmation and, on yes, disconnects from the world server;
 * answering no does nothing.
 */
using Talteno.UI;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class LeaveArenaButton : Button {
    public override void OnPointerClick(PointerEventData eventData) {
        base.OnPointerClick(eventData);
        PopupManager.YesNo("AreYouSureToLeaveArena", LeaveArena, null);
    }

    private void LeaveArena() {
        Singleton<NetworkClientManager>.Instance.servers[ServerType.World].Disconnect();
    }
}
