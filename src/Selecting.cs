/*
 * Highlights an object on selection: Select turns the highlighter on with the crafting color and
 * fires OnSelected, and Deselect turns it off and fires Deselected. Both still fire their events
 * when no highlighter is set.
 */
using UnityEngine;
using UnityEngine.Events;
using HighlightingSystem;
using Prinelix;
using Prinelix.Crafting;

public class Selecting : MonoBehaviour
{
	[PREFAB_PROCESSOR_GetComponent, SerializeField]
	private Highlighter		            _highlighter;

	public UnityEvent		            Deselected;

	[SerializeField]
	private UnityEvent		            _onSelected					=   new UnityEvent();

    public UnityEvent OnSelected { get { return _onSelected; } set { _onSelected = value; } }

    void Start()
	{
        if (_highlighter != null)
        {
            // Turning see-through off keeps the highlight from showing through other geometry.
            _highlighter.seeThrough = false;
        }
    }

    public void Select()
	{
        if (_highlighter != null)
        {
            _highlighter.OnParams(Crafter.CRAFTING_COLOR);
			_highlighter.On();
        }
		OnSelected.Invoke();
	}

	public void Deselect()
	{
        if (_highlighter != null)
        {
            _highlighter.Off();
        }
		if (Deselected != null)
			Deselected.Invoke();
	}
}
