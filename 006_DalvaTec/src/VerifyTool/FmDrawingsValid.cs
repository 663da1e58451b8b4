using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using HtmlAgilityPack;

/// <summary>
/// The image-check report: each table row of the Msg page becomes a row of its message and its
/// image. The page is read with HtmlAgilityPack, as no browser engine is at hand.
/// </summary>
public class FmDrawingsValid : Form
{
    private DataGridView grid = new DataGridView();

    public FmDrawingsValid(string html)
    {
        this.Text = "圖檔檢查結果";
        this.ClientSize = new Size(640, 480);
        this.StartPosition = FormStartPosition.CenterScreen;
        grid.Dock = DockStyle.Fill;
        grid.AllowUserToAddRows = false;
        grid.ReadOnly = true;
        grid.RowHeadersVisible = false;
        grid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "訊息", Width = 400, DefaultCellStyle = { WrapMode = DataGridViewTriState.True } });
        grid.Columns.Add(new DataGridViewImageColumn { HeaderText = "圖檔", Width = 210, ImageLayout = DataGridViewImageCellLayout.Zoom });
        this.Controls.Add(grid);

        HtmlAgilityPack.HtmlDocument doc = new HtmlAgilityPack.HtmlDocument();
        doc.LoadHtml(html ?? "");
        HtmlNodeCollection rows = doc.DocumentNode.SelectNodes("//tr[td]");
        if (rows == null) return;
        foreach (HtmlNode tr in rows)
        {
            HtmlNode td = tr.SelectSingleNode("td");
            string msg = HtmlEntity.DeEntitize(HtmlNode.CreateNode("<span>" + td.InnerHtml.Replace("<br/>", "\n").Replace("<br>", "\n") + "</span>").InnerText).Trim();
            HtmlNode img = tr.SelectSingleNode(".//img");
            Image thumb = null;
            string src = img == null ? null : img.GetAttributeValue("src", null);
            if (src != null && File.Exists(src))
            {
                // A file that holds no readable image gets no picture, as a browser shows a broken one.
                try
                {
                    using (Image full = Image.FromFile(src))
                        thumb = new Bitmap(full, 200, 200);
                }
                catch (OutOfMemoryException) { }
            }
            int i = grid.Rows.Add(msg, thumb);
            grid.Rows[i].Height = thumb == null ? 40 : 204;
        }
    }
}
