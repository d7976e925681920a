/*
 * Builds the level-select screen by filling four grids with consecutive pages of up to 20 level
 * buttons, each marked open or locked from the LevelManager's progress. Each time the screen is
 * enabled it first destroys the previous buttons. ShowLevel_btn decides how many buttons a page
 * gets and which row each lands in. AddLevelBtn instantiates each button and advances the shared
 * ShowLevelCount, so the four calls yield levels 1–20, 21–40, 41–60 and 61–80 in turn. Prev and
 * Next only ask the drag component to change screen.
 */
using System.Collections.Generic;
using UnityEngine;

public class GUI_ChangeLevel : MonoBehaviour {
	public	GUI_LevelDrag	_level_drag;
	public	GameObject Level_btn_prefab;
	public BaseButton Prev;
	public BaseButton Next;
	public BaseButton Back;
	public int ShowLevelCount;
	public int AllOpenCount;
	public int AllLevelCount;
	public List<GameObject> btn_list=new List<GameObject>();
	public List<GameObject> btn_list_next=new List<GameObject>();
	public UIGrid grid;
	public UIGrid grid_next;
	public UIGrid grid_pred;
	public UIGrid grid_new;
	private int fivecount;
	private int fivetemp;
	public int fff;
	private LevelButton temp_btn;
	// Use this for initialization
	void Start () {
		
		Prev.RegistrateClickListener(OnClickPrev_btn);
		Next.RegistrateClickListener(OnClickNext_btn);  
		Back.RegistrateClickListener(OnClickBack_btn);	
	}

	void OnClickBack_btn(BaseButton sender)
	{
		ScreenManager.Instance.MenuOn();
	}
	void OnClickPrev_btn(BaseButton sender)
	{
		Debug.Log("OkPrev");
		{
			_level_drag.PredScreen();
		}
	}
	
	void OnClickNext_btn(BaseButton sender)
	{
		Debug.Log("OkNext");
		{
			_level_drag.NextScreen();
		}
	}

	void AddLevelBtn(int count,bool Open,int stroka,UIGrid Parent)
	{
		Debug.Log("Create:"+count+";stroka "+stroka);
		// Each button is parented under the grid first, and its local position and scale are reset
		// afterwards, so the grid's transform does not leave it offset or rescaled.
		GameObject go	=	Instantiate(Level_btn_prefab,new	Vector3(0,0,0),	Quaternion.identity)	as	GameObject;
		go.name	=	stroka.ToString()+"_"+count.ToString();
		go.transform.parent	=	Parent.gameObject.transform;
		go.transform.localPosition	=	Vector3.zero;
		temp_btn=(LevelButton) go.GetComponent("LevelButton");
		temp_btn.LevelCount_btn	=	count;
		temp_btn.ButtonOpen=Open;
		if(Open)
		{temp_btn.Count_label.enabled=true;
		temp_btn.Lock.enabled=false;
			temp_btn.Count_label.text=count.ToString();
		}
		else
		{
			temp_btn.Check.enabled=false;
			temp_btn.Count_label.enabled=false;
		}
		// The button for the current EndLevel keeps its number label but hides its check mark.
		if(count==LevelManager.Instance.EndLevel)
		{
			temp_btn.Check.enabled=false;
		}
		btn_list.Add(go);
		ShowLevelCount++;
		go.transform.localScale=Vector3.one;
	}

	void OnEnable()
	{
		for(int i=0;i<btn_list.Count;i++)
		{
			Destroy(btn_list[i].gameObject);
		}
		btn_list.Clear();
		ShowLevelCount=0;
	
		// A level counts as open while its zero-based index is at most EndLevel-1. With EndLevel
		// 5, levels 1–5 are open and level 6 onward is locked.
		AllOpenCount	=	LevelManager.Instance.EndLevel-1;
		AllLevelCount=LevelManager.Instance.FinishLevel;
		ShowLevel_btn(ShowLevelCount,grid);
		ShowLevel_btn(ShowLevelCount,grid_next);
		ShowLevel_btn(ShowLevelCount,grid_pred);
		ShowLevel_btn(ShowLevelCount,grid_new);
		
		grid_next.repositionNow=true;
		grid.repositionNow=true;
		grid_pred.repositionNow=true;
		grid_new.repositionNow=true;
		
		
	}
	void OnDisable()
	{
		Debug.Log("Dis");
		for(int i=0;i<btn_list.Count;i++)
		{
			Destroy(btn_list[i].gameObject);
		}
		btn_list.Clear();
	}
	void ShowLevel_btn(int	start_count,UIGrid _Parent)
	{
		fivecount=0;
		int temp_count=0;
		bool temp=false;
		// A page holds at most 20 buttons. With 45 levels the third call gets 5, and the fourth
		// gets a negative count, so its loop adds nothing.
		if(AllLevelCount-start_count>20)
		{
			temp_count=20;
		}
		else	{
			temp_count=AllLevelCount-start_count;
		}
		fivecount=1;
		fivetemp=0;
		for(int i=0;i<temp_count;i++)
		{
			// Buttons are laid out in rows of five: buttons 1–5 get row 1 and buttons 6–10 get row
			// 2, named like 2_7.
			if(fivetemp>4)
			{
				fivecount++;
				fivetemp=0;
			}
			if(ShowLevelCount>AllOpenCount)
			{
				temp	=	false;
				
			}
				else
			{
				temp =	true;
			}
			// The loop reads the shared ShowLevelCount rather than start_count, because
			// AddLevelBtn increments it after every button.
			int _count=ShowLevelCount+1;

			AddLevelBtn(_count,temp,fivecount,_Parent);
			fivetemp++;
		}
		
		grid.repositionNow=true;
	}

	// Update is called once per frame
	void Update () {
	
	}
}
