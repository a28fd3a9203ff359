/*
 * Mirrors anything entering the trigger across y = 0, pulls it 6 units back toward the centre, and
 * plays the teleport sound.
 */
using UnityEngine;

public class Portal_Horizontal : MonoBehaviour
{
    private Vector3 temporaryPosition;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        temporaryPosition = collision.gameObject.transform.localPosition;
        if (collision.gameObject.transform.localPosition.y < 0f)
        {
            // Example: y -300 becomes 294 and y 300 becomes -294; y exactly 0 matches neither
            // branch and keeps its position.
            temporaryPosition.y = -temporaryPosition.y - 6f;
        }
        else if (collision.gameObject.transform.localPosition.y > 0f)
        {
            temporaryPosition.y = -temporaryPosition.y + 6f;
        }
        collision.gameObject.transform.localPosition = temporaryPosition;
        SoundController.Instance.PlaySound("teleport");

    }
}
