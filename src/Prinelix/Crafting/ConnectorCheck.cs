/*
 * Base placement check that always passes; subclasses on a connector override Check.
 */
using UnityEngine;

namespace Prinelix.Crafting
{
    public class ConnectorCheck : MonoBehaviour
    {
        public virtual bool Check(Placement placement, Connector connector)
        {
            return true;
        }
    }
}
