/*
 * Keeps a last-in, first-out history of fragments: AddFragment pushes one, and GetPreviourFragment
 * pops and returns the most recent one, or null once the history is empty.
 */
using AndroidX.Fragment.App;
using System.Collections.Generic;

namespace no.telsavia.handterminal.Fragments
{
    public class FragmentStack
    {
        private Stack<AndroidX.Fragment.App.Fragment> fragmentStack;

        public FragmentStack()
        {
            fragmentStack = new Stack<AndroidX.Fragment.App.Fragment>();
        }

        public void AddFragment(AndroidX.Fragment.App.Fragment fragment)
        {
            fragmentStack.Push(fragment);
        }

        public AndroidX.Fragment.App.Fragment GetPreviourFragment()
        {
            return fragmentStack.Count > 0 ? fragmentStack.Pop() : null;
        }
    }
}
