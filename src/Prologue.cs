/*
 * Types the prologue lines into a TextMeshPro label character by character, through a mode-keyed
 * dictionary of actions that FixedUpdate calls once per physics tick. The dictionary is filled and
 * the start mode is set only in Init, which PrologueInit calls when the player chooses to watch.
 * After the last line, Z loads the Tutorial scene on top. Once only one scene is loaded again, the
 * next marker appears and Z loads Talk.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Device;
using UnityEngine.SceneManagement;

//プロローグ
public class Prologue : MonoBehaviour
{

     //テキスト
    [SerializeField]private string[] textmes = new string[7];
    
    [SerializeField]private GameObject proView;
    [SerializeField]private GameObject next;
    [SerializeField]private TextMeshProUGUI text;
    /// <summary>
    /// Each mode's action, including trans, which covers the wait after the Tutorial scene is
    /// opened.
    /// </summary>
    private Dictionary<textMode , System.Action> textmode = new Dictionary<textMode , System.Action>();
    private string useMes = string.Empty;
    private float messTime;
    private int mesIndex;

    //textのインデックス
    private int textIndex;
    /// <summary>
    /// Seconds per typed character after the first; AddChar resets messTime to this value.
    /// </summary>
    private float dt = 0.05f;

    private enum textMode
    {
        start,
        view,
        end,
        finish,
        trans,
    }
    private textMode mode;

    //初期化
    //プロローグ見るかどうか
    public void Init()
    {
        text.text = string.Empty;
        proView.SetActive(true);
        textmode[textMode.start] = TextStart;
        textmode[textMode.view] = TextView;
        textmode[textMode.end] = TextEnd;
        textmode[textMode.finish] = TextFinish;
        textmode[textMode.trans] = Trans;
        mode = textMode.start;
    }

    public void End()
    {
        // Goes straight to the Talk scene without showing any text.
        SceneManager.LoadScene("Talk");
    }

    void FixedUpdate()
    {
        textmode[mode]();
    }

    private void TextStart()
    {
        // textIndex starts at 0, so the first prologue line is typed first.
        useMes = textmes[textIndex];
        mode = textMode.view;
    }

    private void TextView()
    {
        AddChar();
        Skip();
    }

    private void TextEnd()
    {
        // The break separates lines; after the seventh default entry, textIndex reaches
        // textmes.Length and the mode becomes finish.
        text.text += "\n";
        textIndex++;
        if(textIndex < textmes.Length)
        {
            useMes = textmes[textIndex];
            mode = textMode.view;
        }else
        {
            mode = textMode.finish;
        }

        mesIndex = 0;
    }

    private void TextFinish()
    {
        if(InputManager.ZKeyT == 1f)
        {
            // The mode changes before the additive load, so later ticks run Trans instead of
            // loading Tutorial again.
            mode = textMode.trans;
            
            // Additive loading keeps this scene and its text alive underneath the tutorial.
            SceneManager.LoadScene("Tutorial" , LoadSceneMode.Additive);
        }
    }

    private void Trans()
    {
        // While the Tutorial scene is loaded, sceneCount is 2, so the next marker and the Z check
        // wait until that scene is gone.
        if(SceneManager.sceneCount == 1)
        {
            next.SetActive(true);
            if(InputManager.ZKeyT == 1f)
            {
                SceneManager.LoadScene("Talk");
            }
        }
    }

    private void TextSet(string s)
    {
        text.text += s;
    }

    private void AddChar()
    {
        // A character is added each time the countdown falls below zero; the first one appears on
        // the first tick because messTime starts at 0.
        messTime -= Time.deltaTime;
        if(messTime < 0)
        {
            if(mesIndex >= useMes.Length)
            {
                mode = textMode.end;
                return;
            }
            string s = useMes.Substring(mesIndex , 1);
            // A '<' starts a tag that is collected up to '>' and appended whole.
            if(s.Equals("<"))
            {
                s = AddEmoj();
            }
            TextSet(s);
            messTime = dt;
            mesIndex++;
        }  
    }

    /// <summary>
    /// Leaves mesIndex on the closing '&gt;'; AddChar's increment then steps past it.
    /// </summary>
    string AddEmoj()
    {
      string useEmoj = string.Empty;
      useEmoj += "<";
      string j;
      do
      {
        mesIndex++;
        j = useMes.Substring(mesIndex , 1);
        useEmoj += j;
      }while(!j.Equals(">"));

      return useEmoj;
    }

    void Skip()
    {
         // Z dumps the remaining characters of the current line, so the next AddChar switches to
         // end.
         if (InputManager.ZKeyT == 1f)
         {
            string s = string.Empty;
            while(true)
            {
                if(mesIndex >= useMes.Length)
                {
                    break;
                }
                string j = useMes.Substring(mesIndex , 1);
                s += j;
                mesIndex ++;
            }
            TextSet(s);
         }
    }
}
