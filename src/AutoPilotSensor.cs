/*
 * Enemy sensor: once linked to a player, it tags itself "Sensor", and any entering collider tagged
 * "Enemy" sends AutoJump upward from that player.
 */
using UnityEngine;

public class AutoPilotSensor : MonoBehaviour {

    public GameObject myPlayer;
    private Transform colliderRootTrans;

    public void SetMyPlayer(GameObject myPl) {
        myPlayer = myPl;
        colliderRootTrans = transform.parent;
        // Each call adds another random GRND.Range offset to the parent's Y scale.
        colliderRootTrans.localScale = colliderRootTrans.localScale + new Vector3(0, GRND.Range(-1f, 2f), 0);
        this.gameObject.tag = "Sensor";
    }

    private void OnTriggerEnter(Collider col) {
        if (col.gameObject.CompareTag("Enemy")) {
            myPlayer.SendMessageUpwards("AutoJump", SendMessageOptions.DontRequireReceiver);
        }
    }
}
