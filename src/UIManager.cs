/*
 * Scene-wide singleton for the roll prompt, the dice result, and the end screens. ShowRollUI and
 * ShowDiceResult switch the roll panels on; EnableRollUI(false) hides both. RollCredits and
 * GameOver fade the screen to black with DOTween sequences, then reveal their end panels. Restart
 * and Quit are meant for the end buttons.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
    public static UIManager instance;
    public TextMeshProUGUI rollUI;
    public GameObject diceResult;


    [SerializeField] private Image fade;

    [SerializeField] private Image fade2;


    [SerializeField] private GameObject toBeContinued;
    
    [SerializeField] private GameObject gameOver;
    [SerializeField] private GameObject endButtons;
    [SerializeField] private GameObject credits;
    
    

    private void Awake()
    {
        // singleton check
        if (instance != null && instance != this)
        {
            Debug.LogWarning("More than one UIManager in scene");
            // Removes only this component, leaving its GameObject in place.
            Destroy(this);
            return;
        }

        instance = this;
    }
    


    public  void ShowRollUI(string rollType)
    {
        EnableRollUI(true);
        rollUI.text = $"Rolling for {rollType}";

    }

    public void ShowDiceResult(int result)
    {
        diceResult.SetActive(true);
        diceResult.GetComponentInChildren<TextMeshProUGUI>().text = result.ToString();

    }
    

    public  void EnableRollUI(bool enable)
    {
        rollUI.gameObject.SetActive(enable);
        diceResult.SetActive(false);

    }
    
    
    public void RollCredits()
    {
        // fade goes opaque over 3 s, then fade2 and the banner turn on. fade2 then clears over 2 s
        // after a 1 s delay.
        Sequence seq = DOTween.Sequence();
        seq.Append(fade.DOFade(1, 3f).OnComplete(()=>
        {
            fade2.gameObject.SetActive(true);
            toBeContinued.SetActive(true);
        }));

        // This callback is attached to the whole sequence. It runs after both fades, scrolling the
        // banner and credits to Y 1000 over 35 s; the end buttons appear when the credits finish.
        seq.Append(fade2.DOFade(0, 2f).SetDelay(1f)).OnComplete(()=>
        {
            toBeContinued.transform.DOMoveY(1000, 35);
        
            //    end buttons
            credits.transform.DOMoveY(1000, 35).OnComplete(()=>
            {
                endButtons.SetActive(true);
            });
        });
       
    }

    public void GameOver()
    {
        Sequence seq = DOTween.Sequence();
        // Unlike RollCredits, the end buttons appear as soon as the first fade completes.
        seq.Append(fade.DOFade(1, 3f).OnComplete(()=>
        {
            fade2.gameObject.SetActive(true);
            gameOver.SetActive(true);
            endButtons.SetActive(true);

        }));
        
        seq.Append(fade2.DOFade(0, 2f).SetDelay(1f));
     
    }
    
    
    
    public void Restart()
    {
        SceneManager.LoadScene("IntroScene");
    }
    
    public void Quit()
    {
        Application.Quit();
    }
}
