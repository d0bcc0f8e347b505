// Stand-in for Smooth.Delegates (Smooth.Foundations): delegates that take an extra parameter, used by Slinq's parameterized operators.
namespace Smooth.Delegates
{
    /// <summary>A function of an element and a parameter.</summary>
    public delegate TResult DelegateFunc<in T1, in T2, out TResult>(T1 t1, T2 t2);

    /// <summary>An action on an element and a parameter.</summary>
    public delegate void DelegateAction<in T1, in T2>(T1 t1, T2 t2);
}
