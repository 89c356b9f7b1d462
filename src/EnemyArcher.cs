/*
 * Makes this archer face and shoot at the player. It fires while an ArcherLayer collider lies
 * within 12 units of the player, GamePlay.viewChek is set and AreaControl.stayy is true.
 * BowSpawner throttles firing: a 0.5 s wind-up, one arrow that lives 0.5 s, then 1 s before the
 * next.
 */
using UnityEngine;
using System.Collections;

public class EnemyArcher : MonoBehaviour {

	public GameObject Arrow;
	public GameObject Player;
	int EnemyLayer;
	public GameObject SpawnerPoint;
	bool BowSpawner;
	
	
	
	// Use this for initialization
	void Start () {
	
		BowSpawner = true;
	    // NameToLayer returns a layer index. Shifting 1 by it gives the bit mask that
	    // OverlapSphere expects.
	    EnemyLayer = 1<<LayerMask.NameToLayer("ArcherLayer");
		
	}
	
	// Update is called once per frame
	void Update () {

        Collider[] colliders = Physics.OverlapSphere(Player.transform.position, 12, EnemyLayer);
        if (colliders.Length > 0)
        {
            for (int i = 0; i < colliders.Length; i++)
            {
                float distanceShoot = Vector3.Distance(colliders[0].gameObject.transform.position, Player.transform.position);
                // The loop and this check both use the first collider found.
                if (distanceShoot < 16 && GamePlay.viewChek && AreaControl.stayy)
                {
                    gameObject.animation.Play("crouch_shootreload");
                    gameObject.transform.LookAt(Player.transform);
                    if (BowSpawner)
                    {
                        StartCoroutine(BowGenerate());
                    }
                }
            }
        }
	
	}
	
	IEnumerator BowGenerate()
    {
        // This is cleared before the first yield, so it is already false when StartCoroutine
        // returns. Later loop passes and frames cannot start a second volley.
        BowSpawner = false;
        yield return new WaitForSeconds(0.5f);
        StartCoroutine(BowGenerate2());
        
    }
	
	IEnumerator BowGenerate2()
    {
		
        GameObject cloner = Instantiate(Arrow, SpawnerPoint.transform.position, SpawnerPoint.transform.rotation) as GameObject;
        Destroy(cloner, 0.5f);
        
		yield return new WaitForSeconds(1);
        BowSpawner = true;
        
    }
	
	
}
