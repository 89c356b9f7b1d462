/*
 * Drives a CharacterController from an on-screen joystick each frame: the stick's larger axis
 * scales forward or backward motion, its x turns the body, and gravity builds up in
 * moveDirection.y, with walk, run and idle animations cross-faded by stick y. Each frame it also
 * scans a 15-unit sphere on the ShipsLayer mask; an Enemy named GermanShepherdLP within 10 units
 * stops patrolling, attacks and raises GameConstants.JailAlarm, and when the sphere finds nothing
 * the Enemy objects cached at Start go back to patrol or idle. While JailAlarm holds, two
 * coroutines flash AlarmAlert. Start must run first, since Update relies on the references it
 * caches.
 */
using UnityEngine;
using System.Collections;

[RequireComponent (typeof (CharacterController))]
public class Gorrila : MonoBehaviour
{
    JoyStick moveJoystick;
    public GameObject moveJoystickObject;

    public GameObject GorrilaObject;

    public float speed = 5.0f;
    public float jumpSpeed = 1.0f;
    public float radius = 5.0f;
    CharacterController character;
    Vector3 velocity;
    int enemyLayer;
    AudioSource mainAudioSource;
    DialogButton jumpButton;
    int hitCount;
    float finalSpeed;
    float distance;
    static bool aimPointOnTarget = false;

    GameObject[] List_of_Animals;

    public Camera cam1;
    public Camera cam2;
    private int chek;
    public Vector3 stuff;

    public GameObject camera;

    private Vector3 moveDirection = Vector3.zero;

    bool alarmLights = true;

    public GameObject AlarmAlert;

    void Start()
    {
        aimPointOnTarget = false;
        character = GetComponent<CharacterController>();
        mainAudioSource = camera.GetComponent<AudioSource>();

        moveJoystick = moveJoystickObject.GetComponent<JoyStick>();
        // Shifting 1 by the layer index yields a mask with only that layer's bit set, which is the
        // form OverlapSphere expects.
        enemyLayer = 1 << LayerMask.NameToLayer("ShipsLayer");
        // Captured once, so objects tagged Enemy that appear later are never reset by the else
        // branch in Update.
        List_of_Animals = GameObject.FindGameObjectsWithTag("Enemy");
        jumpButton = GameObject.Find("JumpButton").GetComponent<DialogButton>();
        jumpButton.TouchDown_Click_Event += JumbButton_OnClick;
    }

    /// <summary>
    /// Static, so every instance shares one cooldown; true means a jump may start.
    /// </summary>
    static bool jumpDelay = true;

    public void JumbButton_OnClick(GameObject sender)
    {
        if (jumpDelay)
        {
            // The cooldown starts even when the joystick is disabled, so such a press still blocks
            // the button for one second.
            StartCoroutine(_JumpWait()); 
            if (moveJoystick.joystickEnabled)
            {
                
                moveDirection.y = jumpSpeed;
                GorrilaObject.rigidbody.AddForce(Vector3.up * 4500);
                GorrilaObject.animation.Play("jump01");
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

        //DON'T BE FOOLED BY LONG CODE, IT'S JUST CHECKING NUMBER OF ANIMALS IN SCENE AND APPLYING ACTION ONLY TO DOG OTHERS ONLY PLAY ANIMATIONS ;)

        Collider[] hitColliders = Physics.OverlapSphere(GorrilaObject.transform.position, 15, enemyLayer);

        // The reset branch runs only when the sphere finds no collider at all, so a dog between 10
        // and 15 units away keeps whatever state it had.
        if (hitColliders.Length > 0)
        {
            for (int i = 0; i < hitColliders.Length; i++)
            {
                float distance = Vector3.Distance(hitColliders[i].gameObject.transform.position, GorrilaObject.transform.position);
                if (distance < 10f && hitColliders[i].gameObject.tag == "Enemy" && hitColliders[i].gameObject.name == "GermanShepherdLP")
                {
                    Debug.Log("dog range");

                    hitColliders[i].GetComponent<Way_Points>().enabled=false;
                    hitColliders[i].transform.LookAt(GorrilaObject.transform);
                    hitColliders[i].gameObject.animation.Play("Attack");

                    AudioSource[] ass = hitColliders[i].gameObject.GetComponents<AudioSource>();
                    foreach (AudioSource a in ass)
                    {
                        a.enabled = true;
                    }

                    GameConstants.JailAlarm = true;

                }
            }
        }

        else
        {
            for (int j = 0; j < List_of_Animals.Length; j++)
            {
                if(List_of_Animals[j].gameObject.tag =="Enemy")
                switch (List_of_Animals[j].gameObject.name)
                {
                    case "GermanShepherdLP":
                        AudioSource[] ass = List_of_Animals[j].gameObject.GetComponents<AudioSource>();
                        foreach (AudioSource a in ass)
                        {
                            a.enabled = false;
                        }
                        List_of_Animals[j].gameObject.GetComponent<Way_Points>().enabled=true;
                        List_of_Animals[j].gameObject.animation.Play("Walk");

                        // The alarm is cleared only when the security camera flag is not also
                        // holding it.
                        if (!LaserScopeCSharp.SecurityCamera)
                            GameConstants.JailAlarm = false;
                        break;
                    case "Fox":
                        List_of_Animals[j].gameObject.animation.Play("idle_eat");
                        break;


                }
            }
        }
        Vector2 strenght = new Vector2(Mathf.Abs(moveJoystick.GetPosition().x), Mathf.Abs(moveJoystick.GetPosition().y));
        // Example: speed 5 and stick (0.3, -0.8) give 5 * 0.8 = 4.
        finalSpeed = speed * ((strenght.x > strenght.y) ? strenght.x : strenght.y);

        // Eases a slowed time scale back up by 0.03 per frame; from 0.5 that takes 17 frames,
        // clamped at exactly 1.
        if (Time.timeScale < 1)
        {
            Time.timeScale += 0.03f;
            if (Time.timeScale > 1)
                Time.timeScale = 1;
        }

        // finalSpeed is never negative, so negating it reverses direction; a stick pushed only
        // sideways (y = 0) still moves forward at speed times |x|.
        if (moveJoystick.GetPosition().y < 0)
        {
            Vector3 forward = transform.TransformDirection(Vector3.forward);
            character.Move(forward * Time.deltaTime * -finalSpeed);
        }
        else
        {
            Vector3 forward = transform.TransformDirection(Vector3.forward);
            character.Move(forward * Time.deltaTime * finalSpeed);
        }

        // Degrees per frame, not scaled by deltaTime, so the turn rate follows the frame rate.
        transform.Rotate(0, moveJoystick.GetPosition().x, 0);

        if (Input.GetButtonDown("Jump"))
        {
            moveDirection.y = jumpSpeed;
            GorrilaObject.rigidbody.AddForce(Vector3.up * 5000);
            GorrilaObject.animation.Play("jump01");
        }

        // Gravity of 13 units per second squared builds up in moveDirection.y every frame; the
        // ladder code and jumps reset it.
        moveDirection.y -= 13 * Time.deltaTime;

        if (GorrilaCollisionScript.ladderArea)
        {
            // On a ladder, a stick within ±0.01 of center holds vertical velocity at zero, while
            // pushing up replaces moveDirection with transform.up plus 130 * deltaTime on y;
            // pulling down leaves gravity in effect.
            if (moveJoystick.GetPosition().y >= -0.01f && moveJoystick.GetPosition().y <= 0.01f)
            {
                moveDirection.y = 0;
            }
            else if (moveJoystick.GetPosition().y > 0.01)
            {
                moveDirection = transform.up;
                moveDirection.y += 130 * Time.deltaTime;
            }
        }


        // Vertical motion is applied as its own Move, separate from the horizontal Move above.
        character.Move(moveDirection * Time.deltaTime);


        if (Mathf.Abs(moveJoystick.GetPosition().y) > 0)
        {
            if (Mathf.Abs(moveJoystick.GetPosition().y) < 0.5f)
            {

                // A negative speed plays the walk clip in reverse when backing up.
                GorrilaObject.animation["walk01"].speed = moveJoystick.GetPosition().y < 0 ? -1.5f : 1.5f;

                if (moveDirection.y <= 0)
                {
                    GorrilaObject.animation.CrossFade("walk01");
                }
            }
        }

        if (Mathf.Abs(moveJoystick.GetPosition().y) >= 0.5f)
        {

            GorrilaObject.animation["run01"].speed = 1f;
            // CheckRaycasting also plays Attack when it hits, so a hurdle or enemy in front swaps
            // running for attacking.
            if (moveDirection.y <= 0 && !CheckRaycasting())
            {
                GorrilaObject.animation.CrossFade("run01");
            }
        }


        else if (moveJoystick.GetPosition().y == 0 && moveDirection.y <= 0)
        {
            if (!GamePlay.ArcherCameraSwitch)
            {
                GorrilaObject.animation.CrossFade("idle02");
            }
            else
            {
                GorrilaObject.animation.CrossFade("idle02");
            }
        }

        // alarmLights blocks a second flashing loop from starting until the running one ends.
        if (GameConstants.JailAlarm && alarmLights)
        {
            alarmLights = false;
            StartCoroutine(AlarmAlertlights());
        }

    }

    /// <summary>
    /// Shows the lights for 0.4 s, then hands off to the off phase; the two coroutines alternate
    /// for as long as the alarm holds.
    /// </summary>
    IEnumerator AlarmAlertlights()
    {
        AlarmAlert.SetActive(true);
        yield return new WaitForSeconds(.4f);
        StartCoroutine(AlarmAlertlightEnable());
    }

    IEnumerator AlarmAlertlightEnable()
    {
        AlarmAlert.SetActive(false);
        yield return new WaitForSeconds(.3f);
        // After a 0.3 s dark phase, the loop stops once the alarm has cleared and re-arms
        // alarmLights so a later alarm can start it again.
        if (GameConstants.JailAlarm)
        {
            StartCoroutine(AlarmAlertlights());
        }
        else { alarmLights = true; }
    }


    RaycastHit hit;
    public bool CheckRaycasting()
    {
        // Casts from 2 units above the pivot, 6 units along the facing direction.
        Vector3 forward = new Vector3(transform.position.x, transform.position.y + 2, transform.position.z);
        if (Physics.Raycast(forward, transform.TransformDirection(Vector3.forward), out hit, 6))
        {
            if (hit.transform.tag == "Hurdle" || hit.transform.tag == "Enemy")
            {
                GorrilaObject.animation.Play("Attack");
                return true;
            }
        }
        return false;
    }


    IEnumerator _JumpWait()
    {
        // Closes the jump gate for one second.
        jumpDelay = false;
        yield return new WaitForSeconds(1f);
        jumpDelay = true;
    }

    IEnumerator Came_Change()
    {
        // Switches to cam2 for one second, then back to cam1.
        cam1.enabled = false;
        cam2.enabled = true;
        yield return new WaitForSeconds(1);
        cam2.enabled = false;
        cam1.enabled = true;
    }
}
