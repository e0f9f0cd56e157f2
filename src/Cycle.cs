/*
 * Dismounts the player when the bike's trigger enters a Water-layer collider and stores, in a
 * shared static, the point on PlaneGrass nearest the bike.
 */
using UnityEngine;

public class Cycle : MonoBehaviour
{
    public MainHero player;
    public static Vector3 closestPointWaterCollider = new Vector3(0, 0, 0);

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer("Water"))
        {
            player.SeatOutBikeAnimationFromWater();
            closestPointWaterCollider = GameObject.Find("PlaneGrass").GetComponent<BoxCollider>().ClosestPoint(transform.position);
        }
    }
}
