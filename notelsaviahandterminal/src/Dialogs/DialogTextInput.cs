/*
 * DialogFragment that shows the text-input layout with a title and a description. Create stores
 * both strings in the fragment's Arguments bundle, and OnCreateView reads them back through Title
 * and Description, so the values travel with the fragment rather than sitting in fields. OnResume
 * sizes the window to its content and gives it a transparent background.
 */
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using Color = Android.Graphics.Color;

namespace no.telsavia.handterminal.Dialogs
{
	public class DialogTextInput : DialogFragment
	{
		private const string HEADER = "header";
		private const string DESCRIPTION = "description";

		private TextView headerView;
        private TextView descriptionView;
        private EditText textEdit;

        /// <summary>
        /// Use this factory rather than the constructor, so the Arguments bundle exists before the
        /// properties read from it.
        /// </summary>
        public static DialogTextInput Create(string title, string description)
        {
			var dialog = new DialogTextInput
			{
				Arguments = new Bundle()
			};

			dialog.Arguments.PutString(HEADER, title);
			dialog.Arguments.PutString(DESCRIPTION, description);

			return dialog;
		}

		public string Title			=> Arguments.GetString(HEADER);
		public string Description	=> Arguments.GetString(DESCRIPTION);

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Removes the window's title area so that only the layout's own header shows.
            this.Dialog.Window.RequestFeature(WindowFeatures.NoTitle);

            var view             = inflater.Inflate(Resource.Layout.text_input_dialog, container, true);

			headerView	    = view.FindViewById<TextView>(Resource.Id.tvHeader);
			descriptionView	= view.FindViewById<TextView>(Resource.Id.tvDescription);
			textEdit        = view.FindViewById<EditText>(Resource.Id.etTextInput);
			var button      = view.FindViewById<Button>(Resource.Id.dialog_okBtn);

			headerView.Text = this.Title;
			descriptionView.Text = this.Description;

            return view;
        }

        public override void  OnResume()
        {
			Dialog.Window.SetLayout(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
			// A transparent window background lets the layout's own background and shape show
			// through.
			Dialog.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
			SetStyle(DialogFragment.StyleNoFrame, Android.Resource.Style.Theme);
			base.OnResume();
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
    }
}
