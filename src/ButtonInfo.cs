/*
 * Groups the image, price text and button of one store entry.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonInfo : MonoBehaviour
{
    public Image imgButton;
    public Text textPrice;
    public Button button;
}
