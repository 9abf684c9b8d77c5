/*
 * Lives panel for the death menu. While shown, Update copies the lives state from PlayFabManager
 * every frame; show and hide set the animator's intPar to 1 and 2.
 */
using UnityEngine;
using UnityEngine.UI;


public class MenuYouDeadScript : MonoBehaviour {
    Animator animator;
    public Text livesCountText;
    public GameObject ImageLivesPlusGO, infinityLivesIMageGO;
    public Text timeToAddLives;
    public GameObject btnGetLivesGO;
    
    /// <summary>
    /// Starts true, so the panel refreshes from its first frame, before show is ever called.
    /// </summary>
    bool isShow =true;

    void Update()
    {
        if(isShow==true)
        {
            // Infinite lives hides the counter, timer and buttons in favour of the infinity image,
            // and skips the text updates.
            if(PlayFabManager.Instance.infinityLives==1)
            {
                btnGetLivesGO.SetActive(false);
                livesCountText.gameObject.SetActive(false);
                timeToAddLives.gameObject.SetActive(false);
                ImageLivesPlusGO.SetActive(false);
                infinityLivesIMageGO.SetActive(true);
                return;
            }
            btnGetLivesGO.SetActive(true);
            livesCountText.gameObject.SetActive(true);
            timeToAddLives.gameObject.SetActive(true);
            ImageLivesPlusGO.SetActive(true);
            infinityLivesIMageGO.SetActive(false);
            livesCountText.text = PlayFabManager.Instance.livesCount.ToString();
            if(PlayFabManager.Instance.waitLives==1)
            {
                timeToAddLives.text = PlayFabManager.Instance.timeToAddLive.ToString();
                return;
            }
            // The refill timer is shown only while waitLives is 1; otherwise its text is cleared.
            timeToAddLives.text = string.Empty;
        }
    }

    public void show()
    {
        animator.SetInteger("intPar", 1);
        isShow=true;
    }

    public void hide()
    {
        // Repeated hide calls don't restart the animation; show has no such guard.
        if(isShow==false)
        {
            return;
        }
        animator.SetInteger("intPar", 2);
        isShow=false;
    }

    public void pressedAddlive()
    {
        MenuMain.Instance.showGetLivesMenu();
    }

    void Start () {
        animator = GetComponent<Animator>();
    }
}
