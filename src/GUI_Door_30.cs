/*
 * Lets the player remove four rubble pieces by clicking them while holding the key29 item. The
 * door opens once none of the pieces is active and no flag in tempGO_bool is set. Start gives
 * every rub the same tempGO and tempGO_bool lists, so the rubs share these flags with this class.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUI_Door_30 : MonoBehaviour {

    public List<GameObject> tempGO;
    public List<bool> tempGO_bool;
    bool temp = false;

    public BaseButton Door;
    public List<Drag_Object_Listner> rubs;
    public List<BaseButton> temp_rubs;
   

    void Start()
    {
        Door.ButtonOpen = false;

        for (int i = 0; i < rubs.Count; i++)
        { 
            rubs[i].tempGOs = tempGO;
            rubs[i].tempGOs_bool = tempGO_bool;
        }
        // Needs at least four entries in temp_rubs; with fewer, Start throws an out-of-range
        // error.
        temp_rubs[0].RegistrateClickListener(OnClickRub0);
        temp_rubs[1].RegistrateClickListener(OnClickRub1);
        temp_rubs[2].RegistrateClickListener(OnClickRub2);
        temp_rubs[3].RegistrateClickListener(OnClickRub3);
    }

    void OnClickRub0(BaseButton sender)
    {      
        destroy_rub(temp_rubs[0].gameObject,0);
    }
    void OnClickRub1(BaseButton sender)
    {
        destroy_rub(temp_rubs[1].gameObject, 1);
    }
    void OnClickRub2(BaseButton sender)
    {
        destroy_rub(temp_rubs[2].gameObject, 2);
    }
    void OnClickRub3(BaseButton sender)
    {
        destroy_rub(temp_rubs[3].gameObject, 3);
    }

    private void destroy_rub(GameObject go,int count)
    {
        if (GUI_Ingame.Instance.ActionSlot_keyCode == "key29")
        {
            go.SetActive(false);
            // Marks the removed piece in the shared flag list and arms the check in Update.
            tempGO_bool[count] = true;
            temp = true;
        }
    }

	void Update () 
    {
        if (temp && !Door.ButtonOpen)
        {
            bool op = true;

            // The loop runs over tempGO_bool but indexes temp_rubs, so temp_rubs needs at least as
            // many entries. Any set flag or still-active piece keeps the door shut.
            for (int i = 0; i < tempGO_bool.Count; i++)
            {
                if (tempGO_bool[i]) { op = false; }
                if (temp_rubs[i].gameObject.activeInHierarchy)
                {
                    op = false;
                }
            }

            if (op)
            {

                Door.OpenDoor();
                Door.ButtonOpen = true;
            }
        }
	}
}
