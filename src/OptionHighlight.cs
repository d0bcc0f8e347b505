/*
 * Highlights an option row while the pointer is over it. On enter the backgrounds are enabled and
 * the button graphics, the optional control graphic and the name turn white. On exit, and at
 * Awake, the backgrounds are disabled, the button graphics turn clear and the rest turn grey.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class OptionHighlight : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
	[SerializeField]
	Image[] _controlBackground;

	[SerializeField]
	Text _controlName;

	[SerializeField]
	Graphic _controlControl;

    [SerializeField]
    Selectable[] _controlButtons;

    void Awake()
	{
		// Starts unhighlighted so the row looks idle before any pointer event.
		Unhighlight();
    }
    public void OnPointerEnter(PointerEventData eventData)
    {
		Highlight();
    }

    public void OnPointerExit(PointerEventData eventData)
    {
		Unhighlight();
    }

	public void Highlight()
    {
		for (int i = 0; i < _controlBackground.Length; i++)
		{
			_controlBackground[i].enabled = true;
		}

        for (int i = 0; i < _controlButtons.Length; i++)
		{
			// Each button needs a targetGraphic, because it is used without a check.
			_controlButtons[i].targetGraphic.color = Color.white;
		}

		if (_controlControl)
			_controlControl.color = Color.white;

		_controlName.color = Color.white;
	}

	public void Unhighlight()
	{
		for (int i = 0; i < _controlBackground.Length; i++)
		{
			_controlBackground[i].enabled = false;
		}

        for (int i = 0; i < _controlButtons.Length; i++)
        {
            _controlButtons[i].targetGraphic.color = Color.clear;
        }

        if (_controlControl) 
			_controlControl.color = Color.grey;
			
		_controlName.color = Color.grey;
    }
}
