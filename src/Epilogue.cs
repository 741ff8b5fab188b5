/*
 * Shows the epilogue lines one character at a time in a TextMeshPro label, through a small state
 * machine that FixedUpdate steps once per physics tick by calling the action stored for the
 * current mode. Start clears the label, fills the action dictionary and sets the start mode.
 * TextStart picks the first line, TextView types it out, and TextEnd adds a line break and moves
 * to the next line or to finish. TextFinish then waits for Z to leave the scene.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Epilogue : MonoBehaviour
{
     [SerializeField]private string[] textmes = new string[3];
     
     [SerializeField]private GameObject proView;
     [SerializeField]private GameObject next;
     [SerializeField]private TextMeshProUGUI text;
     /// <summary>
     /// Maps each mode to the method that FixedUpdate runs while the component is in that mode.
     /// </summary>
     private Dictionary<textMode , System.Action> textmode = new Dictionary<textMode , System.Action>();
     private string useMes = string.Empty;
     private float messTime;
     private int mesIndex;
     private int textIndex;
     /// <summary>
     /// Seconds between two typed characters; 0.05 gives about twenty characters per second.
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
    /// <summary>
    /// When set, finishing the epilogue goes back to the Title scene instead of Memories.
    /// </summary>
    [SerializeField]private bool trial;

    public void Start()
    {
        text.text = string.Empty;
        proView.SetActive(true);
        textmode[textMode.start] = TextStart;
        textmode[textMode.view] = TextView;
        textmode[textMode.end] = TextEnd;
        textmode[textMode.finish] = TextFinish;
        mode = textMode.start;
    }

    public void End()
    {
        SceneManager.LoadScene("Talk");
    }

    void FixedUpdate()
    {
        textmode[mode]();
    }

    private void TextStart()
    {
        // textIndex starts at 0, so typing begins with the first entry of textmes.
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
        // Each finished line ends with a break so the next starts below it; once textIndex reaches
        // textmes.Length (3 by default), the mode becomes finish.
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

        // Reset so the next line is typed from its first character.
        mesIndex = 0;
    }

    private void TextFinish()
    {
        if(InputManager.ZKeyT == 1f)
        {
            if(trial)
            {
                SceneManager.LoadScene("Title");
            }else
            {
                SceneManager.LoadScene("Memories");
            }
        }
    }

    private void TextSet(string s)
    {
        text.text += s;
    }

    private void AddChar()
    {
        // messTime counts down by frame time; a character is added only after it drops below zero,
        // and then it is set back to dt.
        messTime -= Time.deltaTime;
        if(messTime < 0)
        {
            // Once every character has been shown, switch to end so that TextEnd runs on the next
            // tick.
            if(mesIndex >= useMes.Length)
            {
                mode = textMode.end;
                return;
            }
            string s = useMes.Substring(mesIndex , 1);
            // A '<' opens a tag, which AddEmoj gathers whole so it is appended in one piece rather
            // than shown character by character.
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
    /// Collects characters from the current '&lt;' up to and including the next '&gt;', leaving
    /// mesIndex on the '&gt;' so the caller's increment moves past it. For "a&lt;b&gt;c" with
    /// mesIndex 1 it returns "&lt;b&gt;" and leaves mesIndex at 3.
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
         // On Z, the rest of the current line is appended at once and mesIndex reaches the end, so
         // the next AddChar finds the line done and switches to end.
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
