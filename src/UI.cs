/*
 * Shows the player's life and family values each frame and raises the win or lose title. The isWin
 * and isLose flags it sets are what stop Player movement.
 */
using UnityEngine;
using UnityEngine.UI;

public enum ButtonTypes
{
    NotDefined,
    Previous,
    Next,
}

public class UI : MonoBehaviour
{
    private Text LifeText;
    private Text FamilyText;
    public GameObject LoseTitle;
    public GameObject WinTitle;

    public bool isWin;
    public bool isLose;

    public static UI _instance;
    public static UI Instance
    {
        get { return _instance; }
    }
    private void Awake()
    {
        _instance = this;
    }
    void Start()
    {
        WinTitle.SetActive(false);
        LoseTitle.SetActive(false);
    }
    private void RefreshLifeText()
    {
        // The text objects are looked up by name every frame, so they must exist and be active in
        // the scene.
        LifeText = GameObject.Find("LifeText").GetComponent<Text>();
        updatalife();
    }
    private void RefreshFamilyText()
    {
        FamilyText = GameObject.Find("FamilyText").GetComponent<Text>();
        updatafamily();
    }

    private void updatalife()
    {
      LifeText.text = "Family:" + Player.Instance.Family;
    }
    private void updatafamily()
    {
        FamilyText.text = "LIFE:" + Player.Instance.PlayerLife;
    }
    // Update is called once per frame
    void Update()
    {
        RefreshLifeText();
        RefreshFamilyText();

        // A win needs more than 4 children.
        if (Player.Instance.Family > 4f)
        {
            WinTitle.SetActive(true);
            isWin = true;
        }
        // Neither flag is ever cleared here, so a win or loss stays set, and both titles show if
        // both conditions hold.
        if (Player.Instance.PlayerLife <= 0f)
        {
            LoseTitle.SetActive(true);
            isLose = true;
        }

        
    }
}
