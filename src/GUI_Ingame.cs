/*
 * Drives the in-game HUD as a scene singleton. It wires the reset, level, skip and more buttons,
 * starts the Soomla store, keeps the level label in step with LevelManager.LevelCount, and manages
 * the key slots. Skip calls StoreInventory.BuyItem, and only a completed purchase of PACK1 reaches
 * LevelManager.OnSkipPurchaseSuccessed.
 */
using System.Collections.Generic;
using UnityEngine;
using Soomla.Store;

public class GUI_Ingame : MonoBehaviour {

	private static GUI_Ingame _instance;
	
	public	UISprite Shadow;

	public	UILabel LevelCount;
	
	public BaseButton Reset;
	public BaseButton LevelChange;
	public BaseButton Skip;
	public BaseButton More;
	
	public string ActionSlot_keyCode=string.Empty;
	
	public	List<BaseButton> slots= new List<BaseButton>();

	public int PublicCount;
	public BaseButton	ActivSlot;

	private float	new_y;


	public	static GUI_Ingame	Instance
	{
		get
		{
			if (_instance == null)
			{
				Debug.LogError("Instance of GUI_Ingame wasn't find");
			}
			return _instance;
		}
	}
	
	void Awake()
	{
		// The first instance to wake becomes the singleton; any later instance leaves it
		// unchanged.
		if (_instance != null)
		{
			return;
		}
		_instance = this;
	}
	
	void	Start(){
		Debug.Log("x "+Screen.width+";"+Camera.main.pixelWidth);
		
		Reset.RegistrateClickListener(OnClickReset);
		LevelChange.RegistrateClickListener(OnClickLevel);
		
		Skip.RegistrateClickListener(OnClickSkip);
		
		More.RegistrateClickListener(OnClickMoreGames);
		
		SoomlaStore.Initialize(new SoomlaIntegration());
		StoreEvents.OnSoomlaStoreInitialized += onSoomlaStoreInitialized;
		StoreEvents.OnMarketPurchase += onMarketPurchase;
		
		UpdatGUI();
	}
	
	void onSoomlaStoreInitialized() {
	}
	

	
	public void onMarketPurchase(PurchasableVirtualItem pvi, string payload, Dictionary<string, string> extra) {
		// Purchases of null items or of any item other than PACK1 are ignored.
		if (pvi == null || pvi.ItemId != SoomlaIntegration.PACK1.ItemId)
		{
			return;
		}
		PurchaseSucceded();
	}
	
	public	void	PurchaseSucceded(){
		LevelManager.Instance.OnSkipPurchaseSuccessed(true);
	}

	
	void OnEnable()
	{
		// Skip is visible only while the HUD is enabled; More stays hidden either way.
		Skip.gameObject.SetActive(true);
		More.gameObject.SetActive(false);
	}
	void OnDisable()
	{
		Skip.gameObject.SetActive(false);
		More.gameObject.SetActive(false);
	}

	public	void ShowMore_btn(bool f)
	{
	}
	
	void OnClickMoreGames(BaseButton	sender)
	{
	}
	
	void OnClickSkip(BaseButton	sender)
	{
		Debug.Log("Clicked Skip");
		StoreInventory.BuyItem(SoomlaIntegration.PACK1.ItemId);
	}
	
	public	void	OnClickLevel(BaseButton	sender)
	{
		ScreenManager.Instance.LevelChangeOn();
	}
	
	public	void	Slot_Add(BaseButton	GO_Key)
	{
		bool temp=false;
		// Slots are tried in order, and the loop stops at the first slot that accepts the key by
		// pushing i past the end.
		for(int i=0;i<slots.Count;i++)
		{
			if(slots[i].AddKeyToSlot(GO_Key))
			{
				temp=true;
				i=slots.Count;
			}
		}
		if(!temp)
		{
			// When every slot refuses the key, slot 0 is cleared and reused, so the list needs at
			// least one slot.
			slots[0].ResetSlot();
			slots[0].AddKeyToSlot(GO_Key);
		}
	}
	
	public void OnClickReset(BaseButton	sender) 
	{
		LevelManager.Instance.ResetLevel();
		Debug.Log("Reset");
	}
	

	
	public	void	ReClickSlots()
	{
		for(int i=0;i<slots.Count;i++)
		{
			slots[i].ReCheckSlot();
		}
	}
	
	public void UpdatGUI()
	{
		for(int i=0;i<slots.Count;i++)
		{
			slots[i].ResetSlot();
		}
		ActionSlot_keyCode=null;

		LevelCount.text	=	LevelManager.Instance.LevelCount.ToString();
		LevelCount.MakePixelPerfect();

	}
	// Update is called once per frame
	void Update () {
		// Comparing the text first keeps MakePixelPerfect from running every frame.
		if(LevelManager.Instance.LevelCount.ToString()!=LevelCount.text)
		{
			LevelCount.text	=	LevelManager.Instance.LevelCount.ToString();
			LevelCount.MakePixelPerfect();
		}
	}
}
