/*
 * Keeps one shared object that hands a fixed table of 75 image link strings, one per level, to
 * other scripts through Instance. Awake claims the static slot, and Start then replaces the
 * serialized array with a new 75-entry array filled slot by slot. Readers must index it from 0 to
 * 74; GUI_Open reads it at LevelCount minus one. Other scripts should read the table only after
 * this object's Start has run.
 */
using UnityEngine;

/// <summary>
/// Singleton holding the hint image link table; the first instance to wake wins and later ones are
/// ignored.
/// </summary>
public class DateGame : MonoBehaviour {

/// <summary>
/// Static, so every caller shares the object stored by Awake; it stays null until some DateGame's
/// Awake runs.
/// </summary>
private static DateGame _instance;
  public static DateGame Instance {
        get {
            // Logs an error and returns null when no instance has woken yet, so callers before
            // Awake get null.
            if (_instance == null) {
                Debug.LogError("Instance of DateGame wasn't find");
                return null;
            }
            return _instance;
        }
    }

/// <summary>
/// Awake runs before any Start among objects loaded together, so their Start methods can already
/// reach Instance. The table itself may still hold its serialized contents until this object's
/// Start runs.
/// </summary>
void Awake() {
     // A later duplicate returns here without destroying itself. It stays in the scene, and its
     // own Start still builds its own table, but Instance never hands it out.
     if (_instance != null) {
            return;
        }
        // Nothing in this class resets _instance. If this object is destroyed, Unity's overloaded
        // == makes the getter treat it as null and log the error, and a later Awake can then claim
        // the slot.
        _instance = this;
}

  /// <summary>
  /// Public, so Unity serializes it and shows it in the Inspector. Start discards any such values
  /// by assigning a fresh array, so after Start its length is always 75.
  /// </summary>
  public string[] URLS_DOORS_SCREEN;

void Start() {   
           // Filled in Start, so readers running earlier in the same frame see the field as it was
           // serialized; entries 0 to 74 match levels 1 to 75.
           URLS_DOORS_SCREEN = new string[75];
            // Every slot from 0 to 74 is assigned below, so no entry is left null after Start.
            // Adding a level past 75 needs both a larger array size and a new assignment.
            URLS_DOORS_SCREEN[0] = "http://cdn.example/doors/door_01.jpg";
            URLS_DOORS_SCREEN[1] = "http://cdn.example/doors/door_02.jpg";
            URLS_DOORS_SCREEN[2] = "http://cdn.example/doors/door_03.jpg";
            URLS_DOORS_SCREEN[3] = "http://cdn.example/doors/door_04.jpg";
            URLS_DOORS_SCREEN[4] = "http://cdn.example/doors/door_05.jpg";
            URLS_DOORS_SCREEN[5] = "http://cdn.example/doors/door_06.jpg";
            URLS_DOORS_SCREEN[6] = "http://cdn.example/doors/door_07.jpg";
            URLS_DOORS_SCREEN[7] = "http://cdn.example/doors/door_08.jpg";
            URLS_DOORS_SCREEN[8] = "http://cdn.example/doors/door_09.jpg";
            URLS_DOORS_SCREEN[9] = "http://cdn.example/doors/door_10.jpg";
            URLS_DOORS_SCREEN[10] = "http://cdn.example/doors/door_11.jpg";
            URLS_DOORS_SCREEN[11] = "http://cdn.example/doors/door_12.jpg";
            URLS_DOORS_SCREEN[12] = "http://cdn.example/doors/door_13.jpg";
            URLS_DOORS_SCREEN[13] = "http://cdn.example/doors/door_14.jpg";
            URLS_DOORS_SCREEN[14] = "http://cdn.example/doors/door_15.jpg";
            URLS_DOORS_SCREEN[15] = "http://cdn.example/doors/door_16.jpg";
            URLS_DOORS_SCREEN[16] = "http://cdn.example/doors/door_17.jpg";
            URLS_DOORS_SCREEN[17] = "http://cdn.example/doors/door_18.jpg";
            URLS_DOORS_SCREEN[18] = "http://cdn.example/doors/door_19.jpg";
            URLS_DOORS_SCREEN[19] = "http://cdn.example/doors/door_20.jpg";
            URLS_DOORS_SCREEN[20] = "http://cdn.example/doors/door_21.jpg";
            URLS_DOORS_SCREEN[21] = "http://cdn.example/doors/door_22.jpg";
            URLS_DOORS_SCREEN[22] = "http://cdn.example/doors/door_23.jpg";
            URLS_DOORS_SCREEN[23] = "http://cdn.example/doors/door_24.jpg";
            URLS_DOORS_SCREEN[24] = "http://cdn.example/doors/door_25.jpg";
            URLS_DOORS_SCREEN[25] = "http://cdn.example/doors/door_26.jpg";
            URLS_DOORS_SCREEN[26] = "http://cdn.example/doors/door_27.jpg";
            URLS_DOORS_SCREEN[27] = "http://cdn.example/doors/door_28.jpg";
            URLS_DOORS_SCREEN[28] = "http://cdn.example/doors/door_29.jpg";
            URLS_DOORS_SCREEN[29] = "http://cdn.example/doors/door_30.jpg";
            URLS_DOORS_SCREEN[30] = "http://cdn.example/doors/door_31.jpg";
            URLS_DOORS_SCREEN[31] = "http://cdn.example/doors/door_32.jpg";
            URLS_DOORS_SCREEN[32] = "http://cdn.example/doors/door_33.jpg";
            URLS_DOORS_SCREEN[33] = "http://cdn.example/doors/door_34.jpg";
            URLS_DOORS_SCREEN[34] = "http://cdn.example/doors/door_35.jpg";
            URLS_DOORS_SCREEN[35] = "http://cdn.example/doors/door_36.jpg";
            URLS_DOORS_SCREEN[36] = "http://cdn.example/doors/door_37.jpg";
            URLS_DOORS_SCREEN[37] = "http://cdn.example/doors/door_38.jpg";
            URLS_DOORS_SCREEN[38] = "http://cdn.example/doors/door_39.jpg";
            URLS_DOORS_SCREEN[39] = "http://cdn.example/doors/door_40.jpg";
            URLS_DOORS_SCREEN[40] = "http://cdn.example/doors/door_41.jpg";
            URLS_DOORS_SCREEN[41] = "http://cdn.example/doors/door_42.jpg";
            URLS_DOORS_SCREEN[42] = "http://cdn.example/doors/door_43.jpg";
            URLS_DOORS_SCREEN[43] = "http://cdn.example/doors/door_44.jpg";
            URLS_DOORS_SCREEN[44] = "http://cdn.example/doors/door_45.jpg";
            URLS_DOORS_SCREEN[45] = "http://cdn.example/doors/door_46.jpg";
            URLS_DOORS_SCREEN[46] = "http://cdn.example/doors/door_47.jpg";
            URLS_DOORS_SCREEN[47] = "http://cdn.example/doors/door_48.jpg";
            URLS_DOORS_SCREEN[48] = "http://cdn.example/doors/door_49.jpg";
            URLS_DOORS_SCREEN[49] = "http://cdn.example/doors/door_50.jpg";
            URLS_DOORS_SCREEN[50] = "http://cdn.example/doors/door_51.jpg";
            URLS_DOORS_SCREEN[51] = "http://cdn.example/doors/door_52.jpg";
            URLS_DOORS_SCREEN[52] = "http://cdn.example/doors/door_53.jpg";
            URLS_DOORS_SCREEN[53] = "http://cdn.example/doors/door_54.jpg";
            URLS_DOORS_SCREEN[54] = "http://cdn.example/doors/door_55.jpg";
            URLS_DOORS_SCREEN[55] = "http://cdn.example/doors/door_56.jpg";
            URLS_DOORS_SCREEN[56] = "http://cdn.example/doors/door_57.jpg";
            URLS_DOORS_SCREEN[57] = "http://cdn.example/doors/door_58.jpg";
            URLS_DOORS_SCREEN[58] = "http://cdn.example/doors/door_59.jpg";
            URLS_DOORS_SCREEN[59] = "http://cdn.example/doors/door_60.jpg";
            URLS_DOORS_SCREEN[60] = "http://cdn.example/doors/door_61.jpg";
            URLS_DOORS_SCREEN[61] = "http://cdn.example/doors/door_62.jpg";
            URLS_DOORS_SCREEN[62] = "http://cdn.example/doors/door_63.jpg";
            URLS_DOORS_SCREEN[63] = "http://cdn.example/doors/door_64.jpg";
            URLS_DOORS_SCREEN[64] = "http://cdn.example/doors/door_65.jpg";
            URLS_DOORS_SCREEN[65] = "http://cdn.example/doors/door_66.jpg";
            URLS_DOORS_SCREEN[66] = "http://cdn.example/doors/door_67.jpg";
            URLS_DOORS_SCREEN[67] = "http://cdn.example/doors/door_68.jpg";
            URLS_DOORS_SCREEN[68] = "http://cdn.example/doors/door_69.jpg";
            URLS_DOORS_SCREEN[69] = "http://cdn.example/doors/door_70.jpg";
            URLS_DOORS_SCREEN[70] = "http://cdn.example/doors/door_71.jpg";
            URLS_DOORS_SCREEN[71] = "http://cdn.example/doors/door_72.jpg";
            URLS_DOORS_SCREEN[72] = "http://cdn.example/doors/door_73.jpg";
            URLS_DOORS_SCREEN[73] = "http://cdn.example/doors/door_74.jpg";
            // Index 74 is the last valid slot of the 75-entry array. An assignment to index 75
            // would throw IndexOutOfRangeException at Start.
            URLS_DOORS_SCREEN[74] = "http://cdn.example/doors/door_75.jpg";
}

void Update() {
    	
    }
}
