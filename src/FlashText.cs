/*
 * Shows a score on this object's TextMesh whenever GorrilaCollisionScript raises its static
 * collision event. The score is looked up from the tag of the collided object's parent.
 */
using UnityEngine;
public class FlashText : MonoBehaviour
{
    private int score;

    void Start()
    {
        // The event is static, so it holds this handler beyond this object's life. OnDestroy
        // removes it, and a destroyed object then stops receiving calls.
        GorrilaCollisionScript.GoatCollisionWithObjectType_ += goatCollidedWithObjectType;
    }

    void Update()
    {
    }

    void OnDestroy()
    {
        GorrilaCollisionScript.GoatCollisionWithObjectType_ -= goatCollidedWithObjectType;
    }

    public void goatCollidedWithObjectType(GameObject collisionObject)
    {
        // The collided object must have a parent. A parent tag not listed here leaves score at its
        // previous value, which starts at 0. For example, a parent tagged lion shows 20.
        switch (collisionObject.transform.parent.tag)
        {
            case "zebra":
				score = 10;
                break;

            case "lion":
				score = 20;
                break;

            case "elephent":
				score = 25;
                break;

            case "uncatagory":
				score = 30;
                break;

            case "hipo":
				score = 35;
                break;

            case "deer":
				score = 10;
                break;

            case "panther":
				score = 15;
                break;

            case "beer":
				score = 20;
                break;

            case "cheetah":
				score = 25;
                break;

            case "wolf":
				score = 15;
                break;

            case "hunter_parent":
				score = 15;
                break;

            case "gorila":
				score = 15;
                break;

            case "fox":
				score = 15;
                break;
        }
        TextMesh textMesh = gameObject.GetComponent<TextMesh>();
        textMesh.text = score.ToString();
    }
}
