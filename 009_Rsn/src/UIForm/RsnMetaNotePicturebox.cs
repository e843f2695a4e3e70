/*
 * Paints a metafile chosen by the constructor's index, stretched over the client area; each paint
 * reopens the file and disposes it afterwards.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Rsn.UIForm
{
	public class RsnMetaNotePicturebox : PictureBox
	{		
		/// <summary>
		/// Index 0 picks UD007.wmf and index 6 picks UD001.wmf.
		/// </summary>
		string[] m_WmfFilename = new string[]{"UD007.wmf", "UD006.wmf", "UD005.wmf", "UD004.wmf", "UD003.wmf", "UD002.wmf", "UD001.wmf"};
		int m_idx;

		public RsnMetaNotePicturebox(int index)
		{
			m_idx = index;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			using(Metafile mf = this.OpneWmf(m_idx))
			{
				if(mf != null)
					e.Graphics.DrawImage(mf, this.ClientRectangle);
			}
		}

		private Metafile OpneWmf(int index)
		{
			Metafile mf;
			try
			{
				string fileName = CRsnCommon.GetWMFPath() + Path.DirectorySeparatorChar + m_WmfFilename[index];
				mf = new Metafile(fileName);				
			}
			catch
			{
				// A missing file or an index outside 0 to 6 gives null, so nothing is drawn.
				return null;
			}
			return mf;
		}
	}
}
