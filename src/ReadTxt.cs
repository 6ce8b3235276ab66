/*
 * Types out a UI Text at perCharSpeed characters per second by showing a growing prefix of words.
 * When the prefix length passes the text length, Substring throws, the exception is caught, and
 * printing stops; if isOver is set, the object is then destroyed. ShowText restarts the effect
 * with new content.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReadTxt : MonoBehaviour
{
    Text uiText; //文本
    string words; //文本信息
    float timer; //计时器

    bool isPrint; //是否打印




    private int text_length;    //目标文本总字数
    private string Ctext;       //存储使用的字符
    public bool isOver;
    private float perCharSpeed = 5f;




    void Start()
    {
        uiText = GetComponent<Text>();
        words = uiText.text;
        isPrint = true;
    }

    void Update()
    {
        printText();
    }


    void printText()
    {
        try
        {
            if (isPrint)
            {
                // Example: at timer 1.0, 5 characters are shown. Asking for more characters than
                // the text holds throws, which ends the typing.
                uiText.text = words.Substring(0, (int)(perCharSpeed * timer));
                timer += Time.deltaTime;
            }
        }
        catch (System.Exception)
        {
            printEnd();
        }
    }


    void printEnd()
    {
        isPrint = false;
        if (isOver)
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Resets the timer, so new content starts typing from an empty prefix.
    /// </summary>
    public void ShowText(string content)
    {
        this.words = content;
        this.timer = 0f;
        this.isPrint = true;
    }
}
