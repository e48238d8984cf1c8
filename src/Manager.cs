using UnityEngine.UI;
using UnityEngine;

public class Manager : MonoBehaviour
{
    private Text foodtext;
    private float timer = 0.0f;

    // Start is called before the first frame update
    void Start()
    {

    }

    private void InitGame()
    {
        foodtext = GameObject.Find("FoodText").GetComponent<Text>();

    }
    void UpdataUi()
    {
        // Looks the text up again every frame, so FoodText must exist whenever Update runs.
        InitGame();
        foodtext.text = "前进的时间" + timer;
    }
    // Update is called once per frame
    void Update()
    {
        UpdataUi();
        timer += Time.deltaTime;
    }

    public void OnButtonBegin()
    {
        // Adds one second to the displayed timer per button press.
        timer += 1;
        Debug.Log("sajiodjaios");
    }
}
