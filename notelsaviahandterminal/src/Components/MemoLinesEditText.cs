using Android.Content;
using Android.Views;
using Android.Widget;
using Android.Util;
using Android.Graphics;
using Android.Text;

namespace no.telsavia.handterminal.Components
{
    public class MemoLinesEditText : EditText
    {
        private Rect mRect;
        private Paint mPaint;

        public MemoLinesEditText(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            mRect = new Rect();
            mPaint = new Paint();

            mPaint.SetStyle(Paint.Style.FillAndStroke);
            Color paintColor = new Color(Resource.Color.BlackToWhite);
            mPaint.SetARGB(255, paintColor.R, paintColor.G, paintColor.B);
        }

        protected override void OnDraw(Canvas canvas)
        {
            /* get layout height and calculate how many lines we need to draw */
            int height = this.Height;
            int line_height = this.LineHeight;
            int count = height / line_height;

            /* if we need more lines due to the text being longer than 1 page we set that as the count */
            if (this.LineCount > count)
                count = this.LineCount;

            Rect temp_rect = mRect;
            Paint temp_paint = mPaint;
            int baseline = this.GetLineBounds(0, temp_rect);

            for (int i = 0; i < count; i++)
            {
                /* draws horizontal lines */
                canvas.DrawLine(temp_rect.Left, baseline + 1, temp_rect.Right, baseline + 1, temp_paint);
                baseline += this.LineHeight;
            }

            base.OnDraw(canvas);
        }
    }
}
