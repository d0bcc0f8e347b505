/*
 * Shows or hides a world-space view of one inspector-assigned attribute; RadialBarPresenter skips
 * objects carrying this component, and a missing view is replaced on Awake by the null view.
 */
using Sirenix.OdinInspector;
using UnityEngine;

public class WorldSpaceAttributeController : SerializedMonoBehaviour
{
    [SerializeField]
    private WorldSpaceAttributeViewBase _view = null;

    [SerializeField]
    private IHaveAttribute _attribute = null;

    #region Methods
    private void Awake()
    {
        if (_view == null)
        {
            _view = NullWorldSpaceAttributeView.Instance;
            Debug.LogError(string.Empty);
        }
    }

    public void Activate(bool activate)
    {
        if (activate)
            Show();
        else
            Hide();
    }

    public void Show()
    {
        _view.Show(_attribute);
    }

    public void Hide()
    {
        _view.Hide();
    }
    #endregion  
}
