using System.IO;
using System.Management;

namespace AppCity
{
	/// <summary>
	/// ファイルのバックアップ、その他ユーティリティを提供
	/// </summary>
	public class CFileBackUp
	{
		string m_BackUpFilePath;
		string m_OrgFilePath;

		public CFileBackUp(string FileName)
		{
			m_OrgFilePath = FileName;
			// The backup sits beside the original with a bk_ prefix, so a second backup overwrites
			// the first.
			string bkFileName = "bk_" + Path.GetFileName(FileName);
			m_BackUpFilePath = Path.Combine(Path.GetDirectoryName(FileName), bkFileName);
		}

		public bool BackUp()
		{
			try
			{
				if (!File.Exists(m_OrgFilePath))
				{
					return false;
				}
				long drvSpace = GetDriveSpace(m_OrgFilePath);
				long flSize = FileSize(m_OrgFilePath);
				// Both sizes are whole megabytes, so a file under 1 MB counts as 0 and is copied
				// whenever at least 1 MB is free.
				if (flSize < drvSpace)
				{
					File.Copy(m_OrgFilePath, m_BackUpFilePath, true);
				}
				else 
				{
					//空き容量不足の場合バックアップしない
				}
			}
			catch
			{
				//通常あり得ないので、無視する
				return false;
			}
			return true;
		}

		public bool Restora()
		{
			try
			{
				if (!File.Exists(m_BackUpFilePath))
				{
					return false;
				}
				File.Copy(m_BackUpFilePath, m_OrgFilePath, true);
				// The backup is removed after a successful restore, so a second restore returns
				// false.
				BackUpFileDelete();
			}
			catch
			{
				//通常あり得ないので、無視する
				return false;
			}
			return true;
		}

		public void BackUpFileDelete()
		{
			if (File.Exists(m_BackUpFilePath))
			{
				File.Delete(m_BackUpFilePath);
			}
		}

		public long GetDriveSpace(string Path)
		{
			DirectoryInfo dir = new DirectoryInfo(Path);
			string driveName = dir.Root.Name;
			// Keeps only the drive letter and colon, such as C:, which WMI needs quoted as the
			// key; a root of one character ("/") is kept whole. UNC paths do not fit this form.
			driveName = driveName.Substring(0, System.Math.Min(2, driveName.Length));
			driveName = '"' + driveName + '"';
			string driveID = string.Format("Win32_LogicalDisk={0}", driveName);
			ManagementObject target = null;
			target = new ManagementObject(driveID);
	
			ulong int64val = (ulong)target.Properties["FreeSpace"].Value;
			return (long)(int64val / 1024 / 1024); //MByte単位
		}

		public long FileSize(string FilePath)
		{
			FileInfo f = new FileInfo(FilePath);
			if (f.Exists)
			{
				return f.Length / 1024 / 1024; //MByte単位
			}
			else
			{
				//ファイルが存在しない場合はサイズゼロ
				return 0;
			}
		}
	}
}
