/*
 * Makes every text type supply its own ToString by declaring it again as abstract.
 */
using UnityEngine;

namespace Prinelix.Language
{
    public abstract class TextBase
    {
        public abstract override string ToString();
    }
}
