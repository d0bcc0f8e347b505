/*
 * Declares one method that takes an IEnumerator to run as a coroutine.
 */
using System.Collections;

namespace Ceto.Common.Threading.Scheduling {

    public interface ICoroutine {
        void RunCoroutine(IEnumerator e);
    }
}
