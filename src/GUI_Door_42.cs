/*
 * Runs a four-torch puzzle: holders are dragged onto shared slots, each one near the candle shows
 * a looping flame, and the door opens when every holder sits on its required slot with its flame
 * enabled. Each frame, Update frees empty slots, mirrors flames by slot, lights holders near cand
 * and then tries the door, in that order. Positions are compared with exact float equality, so a
 * holder counts only when it sits exactly on a slot position.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUI_Door_42 : MonoBehaviour {
	
	public BaseButton Door;
	public Drag_Object_Listner Fire_hold1;
	public Drag_Object_Listner Fire_hold2;
	public Drag_Object_Listner Fire_hold3;
	public Drag_Object_Listner Fire_hold4;
	public GameObject cand;
	public SpriteAnimation _animation1;
	public SpriteAnimation _animation2;
	public SpriteAnimation _animation3;
	public SpriteAnimation _animation4;
	public UISprite Fire_hold1_image;
	public UISprite Fire_hold2_image;
	public UISprite Fire_hold3_image;
	public UISprite Fire_hold4_image;
	public List<GameObject> _tempGOs = new List<GameObject>();
	public List<bool> _tempGOs_bool = new List<bool>();

	void Start () {
		// These are reference assignments: after Start, all five components share one pair of List
		// instances, so a slot change made through any holder is seen by all.
		_tempGOs = Fire_hold1.tempGOs;
		_tempGOs_bool = Fire_hold1.tempGOs_bool;

		Fire_hold2.tempGOs = _tempGOs;
		Fire_hold2.tempGOs_bool = _tempGOs_bool;

		Fire_hold3.tempGOs = _tempGOs;
		Fire_hold3.tempGOs_bool = _tempGOs_bool;

		Fire_hold4.tempGOs = _tempGOs;
		Fire_hold4.tempGOs_bool = _tempGOs_bool;

	}

	private void Detaction(GameObject GO, SpriteAnimation animat) {
		// The lit area is relative to cand: x within ±100, and y from 200 below to 50 above. With
		// cand at (0, 0), a holder at (80, -150) lights and one at (0, 60) does not. Nothing here
		// turns a flame off again.
		if(GO.transform.localPosition.x >= cand.transform.localPosition.x - 100) {
			if(GO.transform.localPosition.x <= cand.transform.localPosition.x + 100) {
				if(GO.transform.localPosition.y >= cand.transform.localPosition.y - 200) {
					if(GO.transform.localPosition.y <= cand.transform.localPosition.y + 50) {
						animat.gameObject.SetActive(true);
						animat.Auto_Play = true;
						animat.Repeat = true;
					}
				}
			}
		}
	}

	private void MirrorX (bool temp, GameObject Go) {
		// Flips only when the sign disagrees with temp, so repeated calls keep the scale steady: x
		// scale 1 with temp true becomes -1 and then stays -1.
		if(Go.transform.localScale.x > 0 && temp) {
			Go.transform.localScale = new Vector3(Go.transform.localScale.x * -1, Go.transform.localScale.y, Go.transform.localScale.z);
		} 
		if(Go.transform.localScale.x < 0 && !temp){
			Go.transform.localScale = new Vector3(Go.transform.localScale.x * -1, Go.transform.localScale.y, Go.transform.localScale.z);
		}
	}

	private void MirrorFlames() {
		// A holder standing on slot 2 or slot 3 gets a mirrored flame, and anywhere else it faces
		// the unmirrored way. Indexes 2 and 3 require at least four slots.
		if(_tempGOs[3].transform.localPosition.x == Fire_hold1.transform.localPosition.x && _tempGOs[3].transform.localPosition.y == Fire_hold1.transform.localPosition.y || _tempGOs[2].transform.localPosition.x == Fire_hold1.transform.localPosition.x && _tempGOs[2].transform.localPosition.y == Fire_hold1.transform.localPosition.y) {
			MirrorX(true, Fire_hold1_image.gameObject);
		} else {
			MirrorX(false, Fire_hold1_image.gameObject);
		}
		
		if(_tempGOs[3].transform.localPosition.x == Fire_hold2.transform.localPosition.x && _tempGOs[3].transform.localPosition.y == Fire_hold2.transform.localPosition.y || _tempGOs[2].transform.localPosition.x == Fire_hold2.transform.localPosition.x && _tempGOs[2].transform.localPosition.y == Fire_hold2.transform.localPosition.y) {
			MirrorX(true, Fire_hold2_image.gameObject);
		} else {
			MirrorX(false, Fire_hold2_image.gameObject);
		}

		if(_tempGOs[3].transform.localPosition.x == Fire_hold3.transform.localPosition.x && _tempGOs[3].transform.localPosition.y == Fire_hold3.transform.localPosition.y || _tempGOs[2].transform.localPosition.x == Fire_hold3.transform.localPosition.x && _tempGOs[2].transform.localPosition.y == Fire_hold3.transform.localPosition.y) {
			MirrorX(true, Fire_hold3_image.gameObject);
		} else {
			MirrorX(false, Fire_hold3_image.gameObject);
		}

		if(_tempGOs[3].transform.localPosition.x == Fire_hold4.transform.localPosition.x && _tempGOs[3].transform.localPosition.y == Fire_hold4.transform.localPosition.y || _tempGOs[2].transform.localPosition.x == Fire_hold4.transform.localPosition.x && _tempGOs[2].transform.localPosition.y == Fire_hold4.transform.localPosition.y) {
			MirrorX(true, Fire_hold4_image.gameObject);
		} else {
			MirrorX(false, Fire_hold4_image.gameObject);
		}

	}

	/// <summary>
	/// Marks a slot free again once no holder stands on it.
	/// </summary>
	private void ClearSlot() {
		// Loops over the flag list but also indexes _tempGOs, so _tempGOs must be at least as
		// long. A slot is occupied only if some holder has exactly its x and y, and this method
		// only ever sets flags to true.
		for(int a = 0; a < _tempGOs_bool.Count; a ++) {
			if(_tempGOs[a].transform.localPosition.x != Fire_hold1.transform.localPosition.x || _tempGOs[a].transform.localPosition.y != Fire_hold1.transform.localPosition.y) {
				if(_tempGOs[a].transform.localPosition.x != Fire_hold2.transform.localPosition.x || _tempGOs[a].transform.localPosition.y != Fire_hold2.transform.localPosition.y) {
					if(_tempGOs[a].transform.localPosition.x != Fire_hold3.transform.localPosition.x || _tempGOs[a].transform.localPosition.y != Fire_hold3.transform.localPosition.y) {
						if(_tempGOs[a].transform.localPosition.x != Fire_hold4.transform.localPosition.x || _tempGOs[a].transform.localPosition.y != Fire_hold4.transform.localPosition.y) {
							_tempGOs_bool[a] = true;
						}
					}
				}
			}
		}
	}

	private void TryOpenDoor() {
		// Required layout: holder 1 on slot 0, holder 2 on slot 1, holder 3 on slot 3 and holder 4
		// on slot 2. All four animation components must also be enabled, and the door must not yet
		// be open, so OpenDoor runs once.
		if(_tempGOs[0].transform.localPosition.x == Fire_hold1.transform.localPosition.x) {
			if(_tempGOs[0].transform.localPosition.y == Fire_hold1.transform.localPosition.y) {
				if(_tempGOs[1].transform.localPosition.x == Fire_hold2.transform.localPosition.x) {
					if(_tempGOs[1].transform.localPosition.y == Fire_hold2.transform.localPosition.y) {
						if(_tempGOs[3].transform.localPosition.x == Fire_hold3.transform.localPosition.x) {
							if(_tempGOs[3].transform.localPosition.y == Fire_hold3.transform.localPosition.y) {
								if(_tempGOs[2].transform.localPosition.x == Fire_hold4.transform.localPosition.x) {
									if(_tempGOs[2].transform.localPosition.y == Fire_hold4.transform.localPosition.y) {
										if(_animation1.enabled) {
											if(_animation2.enabled) {
												if(_animation3.enabled) {
													if(_animation4.enabled) {
														if(!Door.ButtonOpen) {
															Door.ButtonOpen = true;
															Door.OpenDoor();
														}	
													}
												}
											}
										}	
									}
								}
							}
						}
					}
				}
			}
		}
	}

	void Update () {
		// Flags are freed and flames mirrored first, and the door check then sees this frame's lit
		// state.
		ClearSlot();
		MirrorFlames();
		Detaction(Fire_hold1.gameObject, _animation1);
		Detaction(Fire_hold2.gameObject, _animation2);
		Detaction(Fire_hold3.gameObject, _animation3);
		Detaction(Fire_hold4.gameObject, _animation4);
		TryOpenDoor();
	}
}
