/*
 * Declares an empty component with no fields or methods.
 */
using UnityEngine;

public class GUI_Door_Test_2 : MonoBehaviour
{

}
