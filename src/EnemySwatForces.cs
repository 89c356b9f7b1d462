/*
 * Makes this SWAT unit face the player and fire. It fires when a Forces-layer collider lies within
 * 14 units of the player, the first one found is closer than 15 units and GamePlay.viewChek is
 * set. BulletChk gates each volley: a 0.5 s delay, then the Firing animation once, audio and a
 * bullet that is destroyed after 0.4 s. After 0.7 s more the gate reopens, giving a 1.2 s cycle.
 */
using UnityEngine;
using System.Collections;

public class EnemySwatForces : MonoBehaviour {


    public GameObject Player;
    public GameObject Bullet;
    public GameObject BuletSpawnerPoint;
    int ForcesLayer;
    bool BulletChk;
   
	// Use this for initialization
	void Start () {
       
        BulletChk = true;
        // This turns the layer index into a single-bit mask for OverlapSphere.
        ForcesLayer = 1 << LayerMask.NameToLayer("Forces");
	}
	
	// Update is called once per frame
	void Update () {

        Collider[] colliders = Physics.OverlapSphere(Player.transform.position, 14, ForcesLayer);
        if (colliders.Length > 0)
        {
            for (int i = 0; i < colliders.Length; i++)
            {
                float distanceShoot = Vector3.Distance(colliders[0].gameObject.transform.position, Player.transform.position);
                if (distanceShoot < 15 && GamePlay.viewChek && BulletChk)
                {
                    gameObject.transform.LookAt(Player.transform);
                    StartCoroutine(BulletMove());
                    
                }
            }
        }
	}

    IEnumerator BulletMove()
    {
        // This is set before yielding, so it is false as soon as StartCoroutine returns. The
        // remaining loop iterations in this frame then fail the BulletChk test.
        BulletChk = false;
        yield return new WaitForSeconds(0.5f);
        StartCoroutine(FireBullet());
        
    }
    IEnumerator FireBullet()
    {
        gameObject.animation.Play("Firing");
        gameObject.animation["Firing"].wrapMode = WrapMode.Once;
        gameObject.audio.Play();
        GameObject clonr = (GameObject)Instantiate(Bullet, BuletSpawnerPoint.transform.position, BuletSpawnerPoint.transform.rotation);
        Destroy(clonr, 0.4f);
        yield return new WaitForSeconds(.7f);
        BulletChk = true;
        
    }
	
}
