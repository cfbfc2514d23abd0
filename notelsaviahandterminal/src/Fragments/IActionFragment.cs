/*
 * Contract for fragments raising an untyped two-object action event.
 */
using System;

namespace no.telsavia.handterminal.Fragments
{
    public interface IActionFragment
    {
        event Action<Object, Object> SendAction;
    }
}
