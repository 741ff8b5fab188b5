/*
 * Types lines of dialogue into a TextMeshPro bubble for story steps. Each Talk call takes the next
 * entry of mes, so repeated Talk steps on one object play its lines in order. FixedUpdate adds one
 * character whenever the elapsed time passes Setting.MesSpeed. Z or Enter first reveals the whole
 * line, and a later press once it is complete calls DeInit.
 */
using System;
using TMPro;
using UnityEngine;

//会話を流す
public class StoryTalk : MonoBehaviour
{
  /*会話する人の画像とセリフ*/
  [SerializeField] private string[] mes  = new string[1];
  private string useMes = string.Empty;
  [SerializeField] private TextMeshPro blowMess;

  //ストーリーイベント
  [SerializeField] private StoryEvent storyEvent;

  /*会話のカウント*/
  private int index;
  private float dt;
  private float messTime;
  private int mesIndex;

  void FixedUpdate()
  {
    dt = Time.deltaTime;
    AddChar();
  }
  
  /*会話を行う*/
  public void Talk(StoryEvent sEve)
  {
    blowMess.text = string.Empty;
    storyEvent = sEve;
    useMes = mes[index];
    mesIndex = 0;
    // index is never wrapped, so more Talk calls than entries in mes throws.
    index++;

  }

  void BlowTextSet(string s)
  {
    blowMess.text = s;
  }

  void BlowTextAdd(string s){
    BlowTextSet(blowMess.text + s);
  }

  bool EndMes()
  {
    return mesIndex >= useMes.Length;
  }

  void AddChar()
  {
    // messTime builds up from frame time and goes back to 0 after each character, so characters
    // appear MesSpeed seconds apart.
    messTime += dt;
    if(EndMes())
    {
      if (InputManager.ZKeyT == 1f || InputManager.EnterT == 1f)
      {
        DeInit();
      }
    }else if(Setting.MesSpeed < messTime)
    {
      string s = useMes.Substring(mesIndex , 1);
      if(s.Equals("<"))
      {
        // A tag from '<' to '>' is appended as a single unit.
        s = AddEmoj();
      }
      BlowTextAdd(s);
      messTime = 0;
      mesIndex++;
    }

    if (InputManager.ZKeyT == 1f || InputManager.EnterT == 1f)
    {
        BlowTextSet(useMes);
        // Putting mesIndex past the end makes EndMes true, so the next press ends the talk.
        mesIndex = useMes.Length+1;
    }
    }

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

    private void DeInit()
    {
      // storyEvent is cleared after signalling, so extra presses after the line ends signal only
      // once per Talk.
      if(storyEvent != null)
      {
        storyEvent.EventFinish();
        storyEvent = null;
      }
    }
}
