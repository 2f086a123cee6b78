/*
 * Paints a strip of page numbers around CurrentPage into a rectangle: a white fill, then each page
 * from 1 to numberPages - 1 that falls in the strip, centered in its own pageWidth-wide cell and
 * drawn twice in black, the second pass one pixel down and right.
 */
namespace DatabaseViewer
{
    public class PagePanelRenderer
    {
        int pageWidth = 100;

        double _CurrentPage;
        public double CurrentPage
        {
            get { return _CurrentPage; }
            set { _CurrentPage = value; }
        }

        int numberPages = 20;

        System.Drawing.Brush unselectedBrush = new System.Drawing.SolidBrush(System.Drawing.Color.Black);
        System.Drawing.Font unselectedFont = new System.Drawing.Font(System.Drawing.FontFamily.GenericSerif, 32, System.Drawing.FontStyle.Bold);

        public PagePanelRenderer()
        {
            CurrentPage = 1;
        }

        public void Render(System.Drawing.Graphics g, System.Drawing.Rectangle bounds)
        {
            g.FillRectangle(new System.Drawing.SolidBrush(System.Drawing.Color.White), bounds);

            if (pageWidth > 0)
            {
                // Two cells beyond what fits cover partial ones at the edges. With bounds 500 wide
                // and pageWidth 100, seven cells are used; CurrentPage 1.5 gives start -200 and
                // offset 0, the loop yields pages -1 through 5, and page 1 falls in cell 2 with
                // its center at x = 250, mid-width.
                int numberOfNumbersToshow = bounds.Width / pageWidth + 2;
                int start = (int)((CurrentPage - numberOfNumbersToshow / 2.0) * pageWidth);

                int offset = -(start % pageWidth);

                System.Drawing.Point p2 = new System.Drawing.Point();
                for (int i = 0; i < numberOfNumbersToshow; i++)
                {
                    int num = (int)(CurrentPage - numberOfNumbersToshow / 2.0 + i + offset / pageWidth + 1);

                    if (num > 0 && num < numberPages)
                    {
                        string str = "" + num;

                        System.Drawing.SizeF strSize = g.MeasureString(str, unselectedFont);

                        p2.Y = (int)(bounds.Height / 2 - strSize.Height / 2);

                        int offset2 = (int)(strSize.Width / 2);

                        p2.X = i * pageWidth + offset;
                        p2.X += pageWidth / 2 - offset2;

                        g.DrawString(str, unselectedFont, unselectedBrush, p2);

                        using(System.Drawing.SolidBrush b = new System.Drawing.SolidBrush(System.Drawing.Color.Black))
                        {
                            p2.Offset(1, 1);
                            g.DrawString(str, unselectedFont, b, p2);
                        }
                    }
                }
            }
        }
    }
}
