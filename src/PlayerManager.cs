/*
 * Drives the player's board token and the physical dice. MovePlayerToNode and MoveToEnd tween the
 * player across the ground plane with a shake; MoveToEnd then starts a fade-out that loads the
 * next scene. RollDice launches the dice with random impulse and spin, and FudgeRoll later freezes
 * it and forces a face matching the requested value. FudgeRoll also clears DialogueManager's
 * rolling flag and calls UIManager to show the result, then to hide the roll UI.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Serialization;

using System;
using System.Linq;


public class PlayerManager : MonoBehaviour
{
    public Rigidbody dice;
    /// <summary>
    /// Captured in Start; FudgeRoll tweens the dice back to this local position at the end of every
    /// roll.
    /// </summary>
    private Vector3 originalDicePos;

    public List<GameObject> choiceNodes;
    public GameObject chapterEnd;

    public Image fade;

    private void Start()
    {
        originalDicePos = dice.transform.localPosition;
    }

    private void Update()
    {
        #region Raycast input check

        if (Input.GetButtonDown("Fire1")&& Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out RaycastHit hit))
        {
            if (hit.collider != null)
            {
            }
            
            
        }


        #endregion
    }

    public void MoveToEnd()
    {
        // X and Z tween separately, so the player keeps its current Y; the shake lasts the same
        // 0.85 s as the move.
        transform.DOMoveX(chapterEnd.transform.position.x, 0.85f);
        transform.DOMoveZ(chapterEnd.transform.position.z, 0.85f);
        transform.DOShakeRotation(0.85f, 40, 10, 90, true);

        StartCoroutine(ChangeScene());
    }

    public void MovePlayerToNode(int index)
    {
        Debug.Log(choiceNodes.Count);
        Debug.Log(index);
        // index must lie in 0..Count-1, or the list indexer throws.
        Debug.Log(choiceNodes[index]);

        transform.DOMoveX(choiceNodes[index].transform.position.x, 0.85f);
        transform.DOMoveZ(choiceNodes[index].transform.position.z, 0.85f);
        transform.DOShakeRotation(0.85f, 40, 10, 90, true);
    }
    private void MovePlayerToNode(Vector3 position) 
    {
        transform.DOMoveX(position.x, 0.85f);
        transform.DOMoveZ(position.z,0.85f);
        transform.DOShakeRotation(0.85f, 40, 10, 90, true);

    }

    public void RollDice(int diceValue)
    {
        // Mostly up and forward with a small random sideways part, e.g. x=0 gives (0, 0.707,
        // 0.707), scaled to an impulse of 10.
        Vector3 force = new Vector3(UnityEngine.Random.Range(0.0f, 0.5f), 1f, 1f).normalized;
        dice.isKinematic = false;
        dice.AddForce(force * 10, ForceMode.Impulse);

        dice.AddTorque(UnityEngine.Random.insideUnitSphere * 10f, ForceMode.Impulse);

        StartCoroutine(FudgeRoll(diceValue));
    }

    /// <summary>
    /// Timeline: 2 s of free physics, then snap to the result, show it, hide the roll UI 2 s later,
    /// and return the dice 1 s after that.
    /// </summary>
    IEnumerator FudgeRoll(int diceValue)
    {
        yield return new WaitForSeconds(2f);

        dice.velocity = Vector3.zero;
        dice.angularVelocity = Vector3.zero;
        // Kinematic stops physics from fighting the rotate and move tweens below.
        dice.isKinematic = true;




        Vector3 finalRotation =Vector3.zero;

        // Only 1, 7, 14 and 20 have a preset face; any other value leaves the rotation at (0, 0,
        // 0).
        switch (diceValue)
        {
            case 1:
                finalRotation = new Vector3(100, 0, 180);

                break;
            case 7:
                finalRotation = new Vector3(145, 180, 180);

                break;
            case 14:
                finalRotation = new Vector3(-35, 180, 180);

                break;
            case 20:
                finalRotation = new Vector3(-80, 0, 180);

                break;

        }

        dice.DORotate(finalRotation,0.5f);
        var newPos = transform.position;
        // Sets the dice down 3 world units along X from the player.
        newPos.x += 3f;

        dice.DOMove(newPos, 0.5f);

        // The rolling flag is cleared as soon as the face is set, before the result UI and the
        // return tween have finished.
        DialogueManager.instance._rolling = false;
        UIManager.instance.ShowDiceResult(diceValue);


        yield return new WaitForSeconds(2f);

        UIManager.instance.EnableRollUI(false);


        yield return new WaitForSeconds(1f);
        
        dice.transform.DOLocalMove(originalDicePos, 0.5f);
        
        
    }   
    
    
    IEnumerator ChangeScene()
    {       
        
        
        
        yield return new WaitForSeconds(1f);
        
        fade.gameObject.SetActive(true);

        float fadeValue = fade.color.a;
        // Alpha rises 0.01 per frame, so from 0 it takes about 100 frames, and the length depends
        // on frame rate.
        while(fadeValue<1)
        {
            Debug.Log(fadeValue);
            Color col = fade.color;

            fadeValue += 0.01f;
            col.a = fadeValue; 
            fade.color = col;
            yield return null;
        }

        yield return new WaitForSeconds(1f);
        // The next scene name is read from the first DialogueTrigger found in the scene.
        SceneManager.LoadScene(FindObjectOfType<DialogueTrigger>().nextScene);
    }
}
