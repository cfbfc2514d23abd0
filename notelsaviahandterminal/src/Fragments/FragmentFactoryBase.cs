/*
 * Walks an ordered list of fragments forward one at a time and keeps a FragmentStack of the ones
 * already passed, so the flow can step back. Fragments are added in order with AddFragment.
 * GetNextFragment pushes the current fragment and advances. GetPreviousFragment asks the stack for
 * the earlier fragment.
 */
using System.Collections.Generic;
using AndroidX.Fragment.App;
using Android.Views;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace no.telsavia.handterminal.Fragments
{
    public class FragmentFactoryBase
    {
        /// <summary>
        /// Set to -1 once the list has been run through.
        /// </summary>
        private int currentIndex;
        private Fragment currentFragment;
        private List<Fragment> fragments;
        private FragmentStack stack;

        public FragmentFactoryBase()
        {
            stack = new FragmentStack();
            fragments = new List<Fragment>();
            currentFragment = null;
        }

        public void AddFragment(Fragment fragment)
        {
            fragments.Add(fragment);
        }

        /// <summary>
        /// With three fragments, successive calls return the first, second and third, then null
        /// with currentIndex -1. Each non-null current fragment is pushed before advancing. After
        /// null is returned, the next call starts again at the first fragment without pushing.
        /// </summary>
        public Fragment GetNextFragment()
        {
            int nextIndex = 0;
            if (currentFragment != null)
            {
                stack.AddFragment(currentFragment);
                nextIndex = currentIndex + 1;
            }

            if (fragments.Count > nextIndex)
            {
                currentIndex = nextIndex;
                currentFragment = fragments[nextIndex];
            }
            else
            {
                currentIndex = -1;
                currentFragment = null;
            }

            return currentFragment;
        }

        public Fragment GetPreviousFragment()
        {
            currentFragment = stack.GetPreviourFragment();
            // The index is found again in the list, which gives -1 when the returned fragment is
            // not in it.
            currentIndex = fragments.IndexOf(currentFragment);
            return currentFragment;
        }

        public Fragment GetCurrentFragment()
        {
            return currentFragment;
        }
    }
}
