/*
 * Only stores the scene name that Build sets for it.
 */
using UnityEngine;

public class DialogueTrigger : MonoBehaviour
{
    public string nextScene;
}
