using System;
using UnityEngine;

/// <summary>
/// Runs the args list in order, starting steps until one marked stay, then waits for the started
/// steps to finish.
/// </summary>
public class StoryEvent : MonoBehaviour
{
    [SerializeField]private bool startUp;
    [SerializeField]private EventArgs[] args = new EventArgs[1];

    [SerializeField]private StoryMove[] storyMove;
    [SerializeField]private StoryDir[] storyDir;
    [SerializeField]private StoryTalk[] storyTalk;
    [SerializeField]private StoryIcon[] storyIcon;
    [SerializeField]private StoryPopUp[] storyPopUp;
    [SerializeField]private StoryWait storyWait;
    [SerializeField]private StoryStage storyStage;
    [SerializeField]private StoryShot storyShot;


    
    public enum Events
    {
        None,
        Talk, //話す
        Icon, //アイコン
        Move, //移動
        Dir,	//方向転換
        Wait,	//時間待機
        BlowPop,	//吹き出し表示
        Stage,
        Shot,
    }

    private System.Collections.Generic.Dictionary<Events , Action<int>> Event;
    private int index;
    private int evID;

    /// <summary>
    /// count is the number of started steps still owed an EventFinish; finishCount is how many have
    /// reported back.
    /// </summary>
    private int count;//それぞれで足す
    private int finishCount;
    private bool stay;

    // Start is called before the first frame update
    void Start()
    {
        Event = new System.Collections.Generic.Dictionary<Events , Action<int>>();
        Event[Events.None] = None;
        Event[Events.Talk] = Talk;
        Event[Events.Icon] = Icon;
        Event[Events.Move] = Move;
        Event[Events.Dir] = Dir;
        Event[Events.BlowPop] = BlowPop;
        Event[Events.Wait] = Wait;
        Event[Events.Stage] = Stage;
        Event[Events.Shot] = Shot;

    }

    /// <summary>
    /// Outside stay, every step up to the next stay step starts in one physics tick; past the last
    /// step nothing runs.
    /// </summary>
    void FixedUpdate()
    {
        if(!stay && index < args.Length)
        {
            EventMethod();
        }
    }

    private void EventMethod()
    {
        while(true)
        {
            // Dir and None finish instantly and never call EventFinish, so counting them would leave
            // the wait stuck.
            if(args[index].ev != Events.Dir && args[index].ev != Events.None)
            {
                count++;
            }
            Debug.Log("index;" + index);

            Event[
                args[index].ev
            ].Invoke(index);
            // The last step waits like a stay step, so the index never runs past the end.
            if(args[index].stay || args.Length <= index + 1)
            {
                stay = true;
                break;
            }
            index++;
        }
    }

    /// <summary>
    /// Resumes only when finishes equal starts; for example two moves and a talk give count 3 and
    /// need three calls.
    /// </summary>
    public void EventFinish()
    {
        finishCount++;
        if(count == finishCount)
        {
            count = 0;
            finishCount = 0;
            stay = false;
            // Skips past the stay step that paused the run, so it is not started again.
            index++;
        }
    }

    /// <summary>
    /// Only IndexAdd clears startUp at the end of args.
    /// </summary>
    private void IndexAdd()
    {
        stay = false;
        index ++;
        if(index == args.Length)
        {
            startUp = false;
            Debug.Log("End Event");
        }
    }

    private void None(int index)
    {
        Debug.Log("None");
    }

    private void Move(int index)
    {
        storyMove[args[index].ID].MoveInit(args[index].vector2 , args[index].power , this);
    }

    private void Dir(int index)
    {
        storyDir[args[index].ID].Dir(args[index].vector2 , this);
    }

    private void Talk(int index)
    {
        storyTalk[args[index].ID].Talk(this);
    }

    private void Icon(int index)
    {
        // power is cast to int as the icon controller index.
        storyIcon[args[index].ID].Icon((int)args[index].power , this);
    }

    private void Stage(int index)
    {
        // Stage never reports a finish; the scene load ends the sequence.
        PlayerStates.SetMap(true);
        storyStage.EventEnd(PlayerStates.GetStage());
    }

    private void Shot(int index)
    {
        storyShot.Shot(this);
    }

    private void BlowPop(int index)
    {
        storyPopUp[args[index].ID].PopUpInit(args[index].power , this);
    }

    private void Wait(int index)
    {
        storyWait.Wait(args[index].power , this);
    }

    void OnEvent()
    {
        startUp = true;
    }
}
