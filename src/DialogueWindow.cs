/*
 * Dialogue view: clicking either optional Yes or No button destroys the window's GameObject, Start
 * shows the view, and the setters fill the title and message labels.
 */
using UnityEngine;
using Prinelix.Utilities;

public class DialogueWindow : Prinelix.UI.ViewAdapterBase
{
    public Prinelix.UI.UButtonViewAdapter YesButton;
    public Prinelix.UI.UButtonViewAdapter NoButton;
	public Prinelix.UI.ULabelViewAdapter TitleText;
	public Prinelix.UI.ULabelViewAdapter MessageText;

	/// <summary>
	/// Overrides must call this method to keep the button handlers.
	/// </summary>
	protected virtual void Awake()
    {
        if (YesButton)
        {
            YesButton.Click += delegate
            {
                BravaNia.Destroy(gameObject);
            };
        }

        if (NoButton)
        {
            NoButton.Click += delegate
            {
                BravaNia.Destroy(gameObject);
            };
        }
    }

    protected virtual void Start()
    {
        Show();
    }

    public void SetTitle(string title)
    {
	    // title must not be null when TitleText is set, because ToUpper runs on it first.
	    if (TitleText)
		    TitleText.Text = title.ToUpper();
    }

    public void SetMessage(string message)
    {
	    if (MessageText)
		    MessageText.Text = message;
    }
}
