// Stand-in for Rewired.IControllerTemplate / IControllerTemplateAxis (Rewired input library): template interfaces.
namespace Rewired
{
    /// <summary>A controller template (a common layout several devices share).</summary>
    public interface IControllerTemplate
    {
    }

    /// <summary>An axis element of a controller template.</summary>
    public interface IControllerTemplateAxis
    {
    }
}
