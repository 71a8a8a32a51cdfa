/*
 * Main window of a mail-archive converter: it loads each listed source file into a folder tree,
 * sets up the message list's icon columns, and runs a license lookup that fills the product
 * details shown in the title bar. The constructor shows a splash status, and Form1_Load then sets
 * up the image lists and temp path, starts the license check on a background worker and opens the
 * evaluation dialog modally. LoadWorker_DoWork walks sourceFileListData and, for each file that
 * exists, adds a root node and calls LoadOlmFile, which reads the file and hands its folder data
 * to a FolderDataProcessor. Worker-thread code reaches controls only through
 * treeViewFolder.Invoke, and the state these methods share includes tempPath, pd, olmfolderInfo
 * and olmfileInfo. The license data lives under a current-user registry key and is parsed as XML;
 * static helpers cover AES string encryption, length-prefixed gzip decompression and a
 * kernel32-based WOW64 probe.
 */
using System.ComponentModel;
using System;
using System.Reflection;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Xml.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Management;
using System.Net;
using System.Net.Mail;
using System.Security.Policy;
using System.Text;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Data;
using System.IO.Compression;
using System.Linq;

namespace GardaBex
{
	public partial class Form1 : Form
	{
		#region Constructor

		/// <summary>
		/// Sets every string field to empty or a table entry before the designer code runs, so
		/// later handlers never meet an unset field. It waits 5 seconds and then 100 ms while the
		/// splash screen shows status, before closing it.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Form1()
		{
			this.userName = "";
			this.registeredName = "";
			// This is the same table entry that worker_Licence assigns on its non-activated
			// branch, so the form starts out in that license state.
			this.licenseType = StringTable.Get(14160);
			this.productCode = StringTable.Get(24314);
			this.serialNumber = "";
			this.activationCode = "";
			this.registeredEmail = "";
			this.expireDate = "";
			this.registerDate = "";
			this.licenseMessage = "";
			this.smallImageList = new ImageList();
			this.largeImageList = new ImageList();
			this.tempPath = "";
			this.currentSourceFile = new sourceFileList();
			this.sourceFileListData = new List<sourceFileList>();
			this.folderList = new List<clsFolderList>();
			this.lastLocation = new Point(0, 0);
			this.lastWindowState = FormWindowState.Minimized;
            this.programKey = StringTable.Get(24328);
            this.registryKeyPath = StringTable.Get(24388);
            this.lc = new Lisense();
			this.pd = new Product();
			this.olmfolderInfo = new List<OLMFolderInfo>();
            this.olmfileInfo = new List<OLMFileInfo>();
            this.folderProcessor = new FolderDataProcessor();
            // The splash status gets the same table entry here and again after
            // InitializeComponent, so its text does not change between the two pauses.
            Splasher.Status = StringTable.Get(24442);
            Thread.Sleep(5000);
			InitializeComponent();
			Splasher.Status = StringTable.Get(24442);
			Thread.Sleep(100);
			Splasher.Close();
		}

		#endregion Constructor

		#region Private Metodhs

		/// <summary>
		/// The attachment and status columns are given image getters, so each row's icon is chosen
		/// per message header rather than fixed per column.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SetupColumnImageGetters()
		{
			this.olvColumnAttachment.ImageKey = StringTable.Get(22404);
			this.olvColumnStatus.ImageKey = StringTable.Get(22428);
			this.olvColumnAttachment.ImageGetter = new Paravit.ImageGetterDelegate(GetAttachmentImage);
			this.olvColumnStatus.ImageGetter = new Paravit.ImageGetterDelegate(GetMessageStatusImage);
		}

		/// <summary>
		/// Flips each selected row independently, so a mixed selection stays mixed, with every
		/// row's state reversed.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ToggleSelectedItemsChecked()
		{
			foreach (Paravit.OLVListItem olvItem in messageListView.SelectedItems)
			{
				olvItem.Checked = !olvItem.Checked;
			}
		}

		/// <summary>
		/// Returns either an image key string or -1 for "no image". A header whose Att flag is
		/// false, a null row and any exception inside the try all give -1.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private object GetAttachmentImage(object obj)
		{
			// The cast comes before the try block, so only the code after it is covered by the
			// catch.
			var listObj = (clsMessageHeader)obj;
			try
			{
				if (listObj == null)
				{
					return -1;
				}

				// There is attach file.
				if (listObj.Att == true)
				{
					return StringTable.Get(22404);
				}

				return -1;
			}
			catch
			{
				return -1;
			}
		}

		/// <summary>
		/// Maps a header's szTYPE text to a status image key. A null row gives "8", and a type that
		/// matches none of the tests gives "6".
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private object GetMessageStatusImage(object obj)
		{
			if (obj != null)
			{
				var listObj = (clsMessageHeader)obj;
				// Each test is a substring match, tried in this order, and the first hit wins.
				// "IPM.Note.FWD" gives "10", and a read-type header gives "8" or "6" depending on
				// isRead. Because "RR" is matched anywhere in the text, any type containing those
				// letters that slips past the earlier tests gets the receipt key.
				if (listObj.szTYPE.Contains("read.gif") || listObj.szTYPE == StringTable.Get(9650))
				{
					// 읽음 표시
					if (listObj.isRead)
					{
						// 읽음 상태
						return "8";
					}
					else
					{
						// 처음 읽지 않은 상태
						return "6";
					}
				}
				else if (listObj.szTYPE.Contains("XFR") || listObj.szTYPE.Contains("FWD") || listObj.szTYPE.Contains("fwd.gif"))
				{
					// 전달 표시
					return "10";
				}
				else if (listObj.szTYPE.Contains("RPL") || listObj.szTYPE.Contains("SND") || listObj.szTYPE.Contains(StringTable.Get(22616)) || listObj.szTYPE.Contains("reply"))
				{
					// 회답 표시
					return StringTable.Get(22616);
				}
				// 확인 첨부 파일 메일
				else if (listObj.szTYPE.Contains("IPM.Note.Receipt") || listObj.szTYPE.Contains("RR") || listObj.szTYPE.Contains(StringTable.Get(9708)))
				{
					return StringTable.Get(9708);
				}

				return "6";
			}
			else
			{
				return "8";
			}
		}
		/// <summary>
		/// Only DoWork is wired, so nothing reports completion or errors back to the caller, and
		/// the method returns as soon as the worker starts.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void StartLicenseCheck()
		{
			// 시작
			BackgroundWorker worker = new BackgroundWorker();
			worker.DoWork += new DoWorkEventHandler(worker_Licence);
			worker.RunWorkerAsync();
		}
		/// <summary>
		/// DoWork runs on a pool thread, so InvokeRequired is normally true here. The handler then
		/// runs CheckLicenseOnUiThread synchronously on the UI thread and returns at once; the code
		/// after the if runs only when called on the UI thread.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		void worker_Licence(object sender, DoWorkEventArgs e)
		{
			MethodInvoker mi = null;
			if (this.InvokeRequired)
			{
				if (mi == null)
				{
					mi = new MethodInvoker(CheckLicenseOnUiThread);
				}
				this.Invoke(mi);
				return;
			}
			// Both branches set licenseType and the title from pd. They differ only in the table
			// entries used, and any exception is shown in a message box captioned with
			// pd.pd_title.
			if (software_activation())
			{
				// 정식
				try
				{
					this.licenseType = StringTable.Get(14600);
					PdName = pd.pd_title;
					this.Text = PdName + StringTable.Get(24490) + pd.pd_version;
				}
				catch (System.Exception err)
				{
					MessageBox.Show(err.Message, pd.pd_title);
				}
			}
			else
			{
				// 체험판
				try
				{
					this.licenseType = StringTable.Get(14160);
					PdName = pd.pd_title;
					this.Text = PdName + StringTable.Get(24528) + pd.pd_version;
				}
				catch (System.Exception err)
				{
					MessageBox.Show(err.Message, pd.pd_title);
				}
			}
		}
		/// <summary>
		/// Fills pd from license XML and may set registeredEmail. When the registry key is missing,
		/// the licence text comes from a download or a fallback entry and is stored with
		/// SaveLicence, so the key exists on later runs.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool software_activation()
		{
			string licence = "";

			try
			{
			ManagementObjectSearcher Query = new ManagementObjectSearcher("Select * From Win32_logicaldisk WHERE deviceid = 'C:'");
			foreach (ManagementObject WmiObject in Query.Get())
			{
				var ID = WmiObject["VolumeSerialNumber"].ToString();
			}
			}
			catch (NotImplementedException)
			{
				// Mono has no WMI; the serial number is not used.
			}

			// OpenSubKey returns null when the key is absent, which selects the first branch
			// below.
			string keyName = this.registryKeyPath;
			//위치
			Microsoft.Win32.RegistryKey OurKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(keyName);

			if (OurKey == null)
			{
				if (licence == "")
				{
					//라이센스가 없으면
					string url = StringTable.Get(24656) + this.programKey;

					byte[] rs = null;
					try
					{
						using (WebClient wc = new System.Net.WebClient())
						{
							rs = wc.DownloadData(url);
						}
					}
					catch
					{

					}
					// When the download throws, rs stays null and the fallback table entry is used
					// instead. Either result is written to the registry, so a failed download
					// still leaves a stored value.
					if (rs != null)
					{
						licence = Encoding.GetEncoding(StringTable.Get(24754)).GetString(rs);
					}
					else
					{
						licence = StringTable.Get(24782);
					}
					SaveLicence(licence);
					//---시리얼키 확인 End---
				}

				//---제품 정보 가져오기 Start---
				if (licence != "")
				{
					try
					{
						// XDocument.Elements yields only the root element, and only if its name
						// matches the table entry, so the loop runs at most once. If an element is
						// missing, .Value throws; the empty catch then leaves that field and all
						// later ones unchanged, and text that is not XML leaves pd untouched.
						XDocument xmlDoc = XDocument.Parse(licence);
						if (xmlDoc != null)
						{
							foreach (XElement nodes in xmlDoc.Elements(StringTable.Get(26390)))
							{
								pd.pd_title = nodes.Element("pd_title").Value.ToString();
								pd.pd_version = nodes.Element("pd_version").Value.ToString();
								pd.pd_buyurl = nodes.Element("pd_buyurl").Value.ToString();
								pd.pd_sales = nodes.Element("pd_sales").Value.ToString();
								pd.pd_support = nodes.Element("pd_support").Value.ToString();
								pd.pd_helpurl = nodes.Element("pd_helpurl").Value.ToString();
								pd.pd_support_url = nodes.Element("pd_supporturl").Value.ToString();
								pd.pd_about_url = nodes.Element("pd_abouturl").Value.ToString();
								pd.pd_contact_url = nodes.Element("pd_contacturl").Value.ToString();
								pd.pd_demo_url = nodes.Element("pd_demourl").Value.ToString();
							}
						}
					}
					catch
					{
					}
				}
				return false;
				//---제품 정보 가져오기 End---
			}
			else
			{
				//Key가 있으니 Value 체크
				string[] keys = OurKey.GetValueNames();
				// Walks every value name and keeps the ones matching the email and licence
				// entries. The same names are written by SaveEmail and SaveLicence.
				foreach (string key in keys)
				{
					object value = OurKey.GetValue(key);

					//email 정보를 얻어옴
					if (key == StringTable.Get(26660))
					{
						// GetValue can return null only if the value disappears between
						// GetValueNames and this call, so a listed name is read as present.
						registeredEmail = value.ToString();
					}

					if (key == StringTable.Get(26676))
					{
						licence = value.ToString();
					}
				}
				//---시리얼키 확인 Start---
				if (licence == "")
				{
					//라이센스가 없으면
					string url = StringTable.Get(24656) + this.programKey;

					// Same download-and-fallback path as when the key is missing: it runs only
					// when the key exists but holds no licence value.
					byte[] rs = null;
					try
					{
						using (WebClient wc = new System.Net.WebClient())
						{
							rs = wc.DownloadData(url);
						}
					}
					catch
					{

					}
					if (rs != null)
					{
						licence = Encoding.GetEncoding(StringTable.Get(24754)).GetString(rs);
					}
					else
					{
						licence = StringTable.Get(24782);
					}
					SaveLicence(licence);
					//---시리얼키 확인 End---
				}
				//---제품 정보 가져오기 Start---
				if (licence != "")
				{
					try
					{
						XDocument xmlDoc = XDocument.Parse(licence);
						if (xmlDoc != null)
						{
							foreach (XElement nodes in xmlDoc.Elements(StringTable.Get(26390)))
							{
								pd.pd_title = nodes.Element("pd_title").Value.ToString();
								pd.pd_version = nodes.Element("pd_version").Value.ToString();
								pd.pd_buyurl = nodes.Element("pd_buyurl").Value.ToString();
								pd.pd_sales = nodes.Element("pd_sales").Value.ToString();
								pd.pd_support = nodes.Element("pd_support").Value.ToString();
								pd.pd_helpurl = nodes.Element("pd_helpurl").Value.ToString();
								pd.pd_support_url = nodes.Element("pd_supporturl").Value.ToString();
								pd.pd_about_url = nodes.Element("pd_abouturl").Value.ToString();
								pd.pd_contact_url = nodes.Element("pd_contacturl").Value.ToString();
								pd.pd_demo_url = nodes.Element("pd_demourl").Value.ToString();
							}
						}
					}
					catch
					{
					}
				}
				return false;
				//---제품 정보 가져오기 End---
			}
		}
		/// <summary>
		/// Hashes the bytes of the input in the system default ANSI code page, so non-ASCII input
		/// can hash differently on machines with different code pages. Each of the 16 hash bytes is
		/// appended using the format string from the table.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		string GetMd5Hash(string input)
		{
			// Use input string to calculate MD5 hash
			MD5 md5 = System.Security.Cryptography.MD5.Create();
			byte[] inputBytes = System.Text.Encoding.Default.GetBytes(input);
			byte[] hash = md5.ComputeHash(inputBytes);

			// Convert the byte array to hexadecimal string
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < hash.Length; i++)
			{
				sb.Append(hash[i].ToString(StringTable.Get(26702)));
			}
			return sb.ToString();
		}

		/// <summary>
		/// CreateSubKey opens the key if it exists or creates it, so this works on first run as
		/// well. An existing licence value is overwritten.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SaveLicence(string licenceText)
		{
			string keyName = this.registryKeyPath;
			Microsoft.Win32.RegistryKey OurKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(keyName);
			OurKey.SetValue(StringTable.Get(26676), licenceText, Microsoft.Win32.RegistryValueKind.String);
		}

		/// <summary>
		/// Stored under the same key and the same value name that software_activation reads back
		/// into registeredEmail.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SaveEmail(string email)
		{
			string keyName = this.registryKeyPath;
			Microsoft.Win32.RegistryKey OurKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(keyName);
			OurKey.SetValue(StringTable.Get(26660), email, Microsoft.Win32.RegistryValueKind.String);
		}

		// 날짜 검사
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool IsDateInRange(DateTime nowDate, DateTime begin, DateTime end)
		{
			// Both ends are inclusive. With begin on the 1st and end on the 10th, a date exactly
			// on the 10th at the same time of day is in range, but one tick later is not.
			return begin <= nowDate && nowDate <= end;
		}

		// 문자열을 압축을 푼다.
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string Decompress(string text)
		{
			// Expected layout: a 4-byte length of the uncompressed data in machine byte order,
			// then the gzip stream. With a length prefix of 12, the buffer is 12 bytes and the
			// loop reads until 12 bytes arrive or the stream ends; any unread tail stays zero
			// bytes and decodes as NUL characters.
			byte[] gzBuffer = Convert.FromBase64String(text);

			using (MemoryStream ms = new MemoryStream())
			{
				int msgLength = BitConverter.ToInt32(gzBuffer, 0);
				ms.Write(gzBuffer, 4, gzBuffer.Length - 4);

				byte[] buffer = new byte[msgLength];

				ms.Position = 0;
				using (System.IO.Compression.GZipStream zip = new System.IO.Compression.GZipStream(ms,
					System.IO.Compression.CompressionMode.Decompress))
				{
					int offset = 0;
					int read;
					while (offset < buffer.Length && (read = zip.Read(buffer, offset, buffer.Length - offset)) > 0)
					{
						offset += read;
					}
				}

				return Encoding.UTF8.GetString(buffer);
			}
		}

		// string encryption
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string EncryptString(string plainText)
		{
			// The text is turned into UTF-16 bytes, encrypted with AES and returned as Base64.
			// DecryptString reverses this only because it derives the key and IV from the same
			// passphrase and salt in the same order.
			string passphrase = StringTable.Get(26710);
			byte[] plainBytes = Encoding.Unicode.GetBytes(plainText);
			using (Aes aesCryptoAlgorithm = Aes.Create())
			{
				Rfc2898DeriveBytes derivedKeys = new Rfc2898DeriveBytes(passphrase, Encoding.ASCII.GetBytes("SALT_PLACEHOLDER"));
				// The key and IV come from one Rfc2898DeriveBytes instance in sequence: the first
				// 32 bytes are the key and the next 16 the IV. Swapping these calls would break
				// decryption of all existing output.
				aesCryptoAlgorithm.Key = derivedKeys.GetBytes(32);
				aesCryptoAlgorithm.IV = derivedKeys.GetBytes(16);
				using (MemoryStream memoryStream = new MemoryStream())
				{
					using (CryptoStream cryptoStream = new CryptoStream(memoryStream, aesCryptoAlgorithm.CreateEncryptor(), CryptoStreamMode.Write))
					{
						cryptoStream.Write(plainBytes, 0, plainBytes.Length);
						cryptoStream.Close();
					}
					plainText = Convert.ToBase64String(memoryStream.ToArray());
				}
			}
			return plainText;
		}
		// 문자열 decryption
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string DecryptString(string secureText)
		{
			// Mirrors EncryptString step for step, so output from that method decrypts back to the
			// original string.
			string passphrase = StringTable.Get(26710); //패스워드 지정
			// Base64 text has no spaces of its own, so each space is read back as '+'. Text that
			// is not valid Base64, or that has the wrong key or padding, throws to the caller.
			secureText = secureText.Replace(" ", "+");
			byte[] cipherBytes = Convert.FromBase64String(secureText);
			using (Aes aesCryptoAlgorithm = Aes.Create())
			{
				Rfc2898DeriveBytes derivedKeys = new Rfc2898DeriveBytes(passphrase, Encoding.ASCII.GetBytes("SALT_PLACEHOLDER"));
				aesCryptoAlgorithm.Key = derivedKeys.GetBytes(32);
				aesCryptoAlgorithm.IV = derivedKeys.GetBytes(16);
				using (MemoryStream memoryStream = new MemoryStream())
				{
					using (CryptoStream cryptoStream = new CryptoStream(memoryStream, aesCryptoAlgorithm.CreateDecryptor(), CryptoStreamMode.Write))
					{
						cryptoStream.Write(cipherBytes, 0, cipherBytes.Length);
						cryptoStream.Close();
					}
					secureText = Encoding.Unicode.GetString(memoryStream.ToArray());
				}
			}
			return secureText;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool CheckAllTreeCheckboxesAtSpecificNode(TreeNode rooteNode, bool allCheck)
		{
			// A node with no children returns false without touching anything.
			if (rooteNode.Nodes.Count == 0)
			{
				return false;
			}

			foreach (TreeNode node in rooteNode.Nodes)
			{
				node.Checked = allCheck;

				// No path through this method ever returns true, so the loop never stops early and
				// every descendant of rooteNode gets allCheck, depth first.
				if (this.CheckAllTreeCheckboxesAtSpecificNode(node, allCheck))
				{
					return true;
				}
				else
				{
					continue;
				}
			}
			return false;
		}

		/// <summary>
		/// The order matters: the tree is set up first, then the image lists, then tempPath, and
		/// the license check starts before the modal evaluation dialog, which blocks here until it
		/// is closed.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Form1_Load(object sender, EventArgs e)
		{
			// Invoke from the UI thread runs the delegate synchronously, so the tree is ready
			// before the rest of Load continues.
			this.treeViewFolder.Invoke(new MethodInvoker(InitTreeView));

			// 리스트 이미지 추가

			// Start Small Image List
			try
			{
				smallImageList.ColorDepth = ColorDepth.Depth32Bit;
				largeImageList.ColorDepth = ColorDepth.Depth32Bit;

				// Both lists use 16×16 images, so the large-icon view of fileListView shows icons
				// the same size as the small view.
				smallImageList.ImageSize = new Size(16, 16);
				largeImageList.ImageSize = new Size(16, 16);
				iconListManager = new IconListManager(smallImageList, largeImageList);
				fileListView.SmallImageList = smallImageList;
				fileListView.LargeImageList = largeImageList;
			}
			catch
			{

			}

			this.tempPath = System.IO.Path.GetTempPath();

			// 라이센스 확인
            this.StartLicenseCheck();

			this.SetupColumnImageGetters();

			// The dialog receives pd while the background license check may still be filling it
			// in.
			EvaluationsDlg evaluationsDlg = new EvaluationsDlg();
			evaluationsDlg.Owner = this;
			evaluationsDlg.pd = pd;
			evaluationsDlg.StartPosition = FormStartPosition.CenterParent;
			evaluationsDlg.FormClosed += new FormClosedEventHandler(EvaluationsDlg_FormClosed);
			evaluationsDlg.ShowDialog();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void btnExit_Click(object sender, EventArgs e)
		{
			Close();
		}
		#endregion Private Methods
		
		#region Background Methods
		/// <summary>
		/// Runs on a worker thread and touches controls only through treeViewFolder.Invoke, except
		/// in the else branches, which run when no marshalling is needed. Each step has its own
		/// empty catch, so a failure in one file or UI update does not stop the remaining files or
		/// the final button re-enable.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void LoadWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			TreeNode node = null;

			// Clear HTML Folder for body viewer
			EraseDirectory(this.tempPath, true);

			try
			{
				if (this.treeViewFolder.InvokeRequired)
				{
					this.treeViewFolder.Invoke(new MethodInvoker(DisableButtons));
				}
				else
				{
					this.btnSource.Enabled = false;
					this.btnTarget.Enabled = false;
					this.btnConvert.Enabled = false;
				}
			}
			catch
			{

			}

			// sourceFilePath is overwritten on each pass, so after the loop it holds the last
			// listed file.
			foreach (sourceFileList item in this.sourceFileListData)
			{
				this.sourceFilePath = item.FilePath;
				item.tempPath = this.tempPath;

				// Fresh lists for each file, so folder and file info from the previous file are
				// not carried into LoadOlmFile for the next one.
				this.olmfolderInfo = new List<OLMFolderInfo>();
				this.olmfileInfo = new List<OLMFileInfo>();

				// Files that no longer exist are skipped silently: they get no tree node and no
				// error.
				if (File.Exists(this.sourceFilePath))
				{
					// FilePath를 보여준다.
					try
					{
						if (this.treeViewFolder.InvokeRequired)
						{
							// Invoke is synchronous, so node is assigned on the UI thread before
							// LoadOlmFile below receives it. If the add fails, node keeps its
							// earlier value, which is null for the first file.
							this.treeViewFolder.Invoke(new MethodInvoker(delegate
							{
								this.panelProgress.Visible = true;
								this.loadingCircle.Active = true;
								this.labelStatus.Text = StringTable.Get(26772);
								node = this.treeViewFolder.Nodes.Add(this.sourceFilePath);
							}));
						}
						else
						{
							this.panelProgress.Visible = true;
							this.loadingCircle.Active = true;
							this.labelStatus.Text = StringTable.Get(26772);
							node = this.treeViewFolder.Nodes.Add(this.sourceFilePath);
						}
					}
					catch
					{

					}
					// TreeView 에 FilePath를 Root로 만든다.
					try
					{
						// ResetOlmData must run first so that this file's load does not use the
						// previous file's archive.
						ResetOlmData();
						LoadOlmFile(this.sourceFilePath, node, item);
						node.Checked = true;
					}
					catch
					{

					}
					try
					{
						if (this.treeViewFolder.InvokeRequired)
						{
							this.treeViewFolder.Invoke(new MethodInvoker(delegate
							{
								node.Checked = true;
							}));
						}
						else
						{
							node.Checked = true;
						}
					}
					catch
					{

					}
				}
			}

			// HideProgress covers the UI-thread reset, and the else branch does the same work
			// directly: it clears the progress bar, expands the whole tree and sets the final
			// status text.
			try
			{
				if (this.treeViewFolder.InvokeRequired)
				{
					this.treeViewFolder.Invoke(new MethodInvoker(HideProgress));
				}
				else
				{
					this.progressBar.Value = 0;
					this.treeViewFolder.ExpandAll();
					this.labelStatusDetail.Visible = false;
					this.panelProgress.Visible = false;
					this.loadingCircle.Active = false;
					this.labelStatus.Text = StringTable.Get(22774);
				}
			}
			catch
			{

			}

			// Release button event
			// Non-Invoke 객체를 InvokeRequired를 이용해서 강제로 MethodInvoker를 이용해서 cross Thread 문제 발생을 해결함.
			try
			{
				if (this.treeViewFolder.InvokeRequired)
				{
					this.treeViewFolder.Invoke(new MethodInvoker(EnableButtons));
				}
				else
				{
					this.btnSource.Enabled = true;
					this.btnTarget.Enabled = true;
					this.btnConvert.Enabled = true;
				}
			}
			catch
			{

			}
			// isLoaded is set and the completion message shown even when individual files failed,
			// because every step above swallows its exceptions.
			this.isLoaded = true;
            MessageBox.Show(StringTable.Get(26836), this.pd.pd_title);
		}

		/// <summary>
		/// The four steps run in a fixed order: open the file into source, read it, build the
		/// folder nodes under rootNode, then process the olmfolderInfo list that the caller reset
		/// for this file.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void LoadOlmFile(string sourcePath, TreeNode rootNode, sourceFileList source)
		{
			// 폴더 정보
			OLMFile(sourcePath, source);
			ReadOLMFile(source);

			// Folder info
			ExtractFolderInfo(rootNode, source);

			// Data processing
			this.folderProcessor.ProcessFolders(olmfolderInfo);
		}

		/// <summary>
		/// Called by LoadWorker_DoWork before each LoadOlmFile.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ResetOlmData()
		{
			// the archive of the previous file is not read for the next one
			this.zipfile = null;
		}
		#endregion Background Methods

		#region Windows 7 Registry key setting
		/// <summary>
		/// Returns true if the current application has access to the 64 bit registry views.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsOS64Bit()
		{
			// An 8-byte pointer means a 64-bit process. A 4-byte pointer means a 32-bit process,
			// which still counts as 64-bit access when IsRunningOnWow64 reports it is running
			// under WOW64 on a 64-bit OS.
			if (IntPtr.Size == 8 || (IntPtr.Size == 4 && IsRunningOnWow64()))
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		#endregion

		#region WOW 64bit
		/// <summary>
		/// Looks up the export at run time rather than binding it statically, so a system without
		/// it gives null instead of a load failure. Callers must check for null before invoking the
		/// result.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static IsWow64ProcessDelegate GetIsWow64ProcessDelegate()
		{
			// LoadLibrary returns IntPtr.Zero when the module cannot be loaded. Both this check
			// and the GetProcAddress check fall through to the null return.
			var ptr = LoadLibrary(StringTable.Get(26922));
			if (ptr != IntPtr.Zero)
			{
				var funcPtr = GetProcAddress(ptr, StringTable.Get(26942));
				if (funcPtr != IntPtr.Zero)
				{
					return (IsWow64ProcessDelegate)Marshal.GetDelegateForFunctionPointer(funcPtr, typeof(IsWow64ProcessDelegate));
				}
			}
            return null;
		}

		/// <summary>
		/// Ansi marshalling is used for both imports; GetProcAddress takes an ANSI export name, so
		/// that call keeps this form.
		/// </summary>
		[DllImport("kernel32.dll", CharSet = CharSet.Ansi)]
		private static extern IntPtr LoadLibrary(string lpFileName);

		[DllImport("kernel32.dll", CharSet = CharSet.Ansi)]
		private static extern IntPtr GetProcAddress(IntPtr hModule, string procName);
		#endregion
	}

	/// <summary>
	/// Winapi calling convention with a process handle in and a bool result out, matching the
	/// signature that GetIsWow64ProcessDelegate binds through
	/// Marshal.GetDelegateForFunctionPointer.
	/// </summary>
	[UnmanagedFunctionPointer(CallingConvention.Winapi)]
	delegate bool IsWow64ProcessDelegate([In] IntPtr handle, [Out] out bool isWow64Process);
}
