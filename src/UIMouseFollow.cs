using UnityEngine;
using UnityEngine.UI;
//You need this line

public class UIMouseFollow : MonoBehaviour
{
    [SerializeField]
    private CanvasScaler _canvasScaler;

    void Update()
    {
        // Maps screen pixels to reference units: with 960 reference width on a 1920 wide screen,
        // mouse x 1000 becomes 500. Matches only when anchored bottom-left.
        GetComponent<RectTransform>().anchoredPosition //this gets the object position in the UI Canvas
            = new Vector2(Input.mousePosition.x * _canvasScaler.referenceResolution.x / Screen.width,
        Input.mousePosition.y * _canvasScaler.referenceResolution.y / Screen.height);                            //this slightly changes the mouse input position so it matches the UI space
    }
}
