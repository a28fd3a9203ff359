/*
 * Mirrors anything entering the trigger across x = 0, pulls it 6 units back toward the centre, and
 * plays the teleport sound.
 */
using UnityEngine;

public class Portal_Vertical : MonoBehaviour
{
    private Vector3 temporaryPosition;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        temporaryPosition = collision.gameObject.transform.localPosition;
        if (collision.gameObject.transform.localPosition.x < 0f)
        {
            // Example: x -200 becomes 194 and x 200 becomes -194; x exactly 0 matches neither
            // branch and keeps its position.
            temporaryPosition.x = -temporaryPosition.x - 6f;
        }
        else if (collision.gameObject.transform.localPosition.x > 0f)
        {
            temporaryPosition.x = -temporaryPosition.x + 6f;
        }
        collision.gameObject.transform.localPosition = temporaryPosition;
        SoundController.Instance.PlaySound("teleport");
    }
}
