/*
 * Keeps the most recently awakened instance in a static field, plus a rolling flag.
 */
using UnityEngine;

public class DialogueManager : MonoBehaviour
{
    public static DialogueManager instance;
    public bool _rolling;

    private void Awake()
    {
        instance = this;
    }
}
