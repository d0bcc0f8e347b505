/*
 * Exposes one read-only Cancelled flag that callers can check.
 */
namespace Ceto.Common.Threading.Tasks {
    
    public interface ICancelToken {
        bool Cancelled { get; }
    }

}
