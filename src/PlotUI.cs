/*
 * Enables the first value images and hides the rest; Refresh(2) shows images 0 and 1 only.
 */
using UnityEngine;
using UnityEngine.UI;
using Prinelix.Crafting;

public class PlotUI : MonoBehaviour
{
    [SerializeField]
    private Image[] _dropSprites;

    public void Refresh(int value)
    {
        for (int i = 0; i < _dropSprites.Length; i++)
        {
            _dropSprites[i].enabled = (value - 1) >= i;
        }
    }
}
