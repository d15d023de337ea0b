/*
 * Picks one variant from the list passed in; the choosing rule belongs to implementations.
 */
using System.Collections.Generic;

namespace Toggling.Experiments
{
    public interface ICroupier<T>
    {
        T RollTheDice(IList<T> variants);
    }
    
}
