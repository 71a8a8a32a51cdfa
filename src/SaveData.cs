/*
 * Runs a dialog where the user picks a destination folder, an export format and the source folders
 * to export, then starts the export on a background worker. On load it builds the folder tree from
 * sourceFileListData through LoadFolderList, sets up an OLMParsing.OLMItemReader from the form's
 * shared temp path, file and folder info and extractor, and fills the export option list. The
 * format radio buttons and the option list both write the shared ExportAs value and turn
 * grpPstOptions on or off. getPSTPath builds each output file path. Cancel and form closing
 * suspend the export thread if it is running.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Windows.Forms.Design;
using System.Threading;
using System.Management;
using System.Collections;
using Paravit;
using System.Linq;
using SevenZip;

namespace GardaBex
{
	public partial class SaveData : System.Windows.Forms.Form
	{

        /// <summary>
        /// Builds the output path from FilePath, the store name and an extension string, stores it
        /// in pstFilePath and also returns it; SelectedFolder is not read. When ckbFileName is
        /// checked, each call uses the current pstFileNumber and then increments it, so two calls
        /// starting at 1 give names numbered 1 and 2.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
		public string getPSTPath(string SelectedFolder)
		{
			if (ckbFileName.Checked)
			{
				pstFileName = DestinationStoreName;
				// Two substrings are removed from the store name before the number is added, so
				// they never appear in numbered file names.
				pstFileName = pstFileName.Replace(StringTable.Get(16894), "");
				pstFileName = pstFileName.Replace(StringTable.Get(16906), "");
				pstFileName = pstFileName + StringTable.Get(13932) + pstFileNumber.ToString() + StringTable.Get(13938);
				// The increment comes after the number is used, so the next call gets the next
				// number.
				pstFileNumber++;
			}
			else
			{
				pstFileName = DestinationStoreName;
			}
			string path = FilePath + StringTable.Get(12) + pstFileName + StringTable.Get(16918);
			// If the file already exists, a timestamp is appended to the name.
			// DateTime.Now.ToString() follows the current culture, and several characters are
			// stripped from it so the stamp can sit inside a file name.
			if (File.Exists(path))
			{
				string timeStamp = DateTime.Now.ToString();
				timeStamp = timeStamp.Replace(StringTable.Get(15386), "");
				timeStamp = timeStamp.Replace(StringTable.Get(12), "");
				timeStamp = timeStamp.Replace(StringTable.Get(164), "");
				timeStamp = timeStamp.Replace(StringTable.Get(15398), "");
				path = FilePath + StringTable.Get(12) + pstFileName + timeStamp + StringTable.Get(16918);
			}
			pstFilePath = path;
			return path;
		}
		
		/// <summary>
		/// Suspends the export thread only when its state reads as Running. Any exception,
		/// including one from a null exportThread, is swallowed by the empty catch so the close
		/// still goes ahead.
		/// </summary>
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		private void SaveForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			try
			{
				if (exportThread.ThreadState.ToString() == ThreadState.Running.ToString() && exportThread != null)
				{
					exportThread.Suspend();
					// Clearing exportThreadStart drops the form's reference to the start delegate
					// once the thread is suspended.
					exportThreadStart = null;
				}
			}
			catch
			{
			}
		}
		
		/// <summary>
		/// Asks for confirmation first; choosing No leaves the export running and the form open. On
		/// Yes, terminateProcess is set to 1 as a stop flag, the thread is suspended if running,
		/// and Close raises FormClosing, which repeats the suspend attempt inside its own try.
		/// </summary>
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		private void btnCancel_Click(object sender, EventArgs e)
		{
			DialogResult dialogResult = MessageBox.Show(StringTable.Get(16930), pd.pd_title, MessageBoxButtons.YesNo);
			if (dialogResult == DialogResult.Yes)
			{
				terminateProcess = 1;
				try
				{
					if (exportThread.ThreadState.ToString() == ThreadState.Running.ToString() && exportThread != null)
					{
						exportThread.Suspend();
						exportThreadStart = null;
					}
				}
				catch
				{
				}
				Close();
			}
		}
		
		/// <summary>
		/// Maps a folder name and its type text to an image index for the tree's image list, and
		/// the first matching branch wins. The ProductName match gives 0. Some branches also accept
		/// a match on sTypeDisplayName, so a folder whose name matches none of the exact strings
		/// can still get an icon from its type; for example, a type containing the string for index
		/// 2 gives 2. When no earlier exact match applies, Contains is called on sTypeDisplayName,
		/// so it must not be null. Anything unmatched falls to 10, and several explicit branches
		/// also give 10.
		/// </summary>
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		private int getFolderImageIndex(string sItemType, string sTypeDisplayName)
		{
			int i = 0;
			if (sItemType == this.ProductName)
			{
				i = 0;
			}
			else if (sItemType == StringTable.Get(12182) || sItemType == StringTable.Get(12196))
			{
				i = 3;
			}
			else if (sItemType == StringTable.Get(12226) || sItemType == StringTable.Get(12238))
			{
				i = 10;
			}
			else if (sItemType == StringTable.Get(12262))
			{
				i = 9;
			}
			else if (sItemType == StringTable.Get(12306))
			{
				i = 7;
			}
			else if (sItemType == StringTable.Get(12158))
			{
				i = 5;
			}
			else if (sItemType == StringTable.Get(12326))
			{
				i = 10;
			}
			else if (sItemType == StringTable.Get(12348))
			{
				i = 4;
			}
			else if (sItemType == StringTable.Get(12364) || sTypeDisplayName.Contains(StringTable.Get(12384)) || sTypeDisplayName.Contains(StringTable.Get(12410)))
			{
				i = 2;
			}
			else if (sItemType == StringTable.Get(12436) || sTypeDisplayName.Contains(StringTable.Get(12456)) || sTypeDisplayName.Contains(StringTable.Get(12490)))
			{
				i = 1;
			}
			else if (sItemType == StringTable.Get(12524) || sTypeDisplayName.Contains(StringTable.Get(12538)) || sTypeDisplayName.Contains(StringTable.Get(12570)))
			{
				i = 8;
			}
			else if (sItemType == StringTable.Get(12602) || sTypeDisplayName.Contains(StringTable.Get(12620)) || sTypeDisplayName.Contains(StringTable.Get(12646)))
			{
				i = 6;
			}
			else if (sItemType == StringTable.Get(12172))
			{
				i = 10;
			}
			else if (sItemType == StringTable.Get(12672) || sItemType == StringTable.Get(12690) || sItemType == StringTable.Get(12706) || sTypeDisplayName.Contains(StringTable.Get(12718)) || sTypeDisplayName.Contains(StringTable.Get(12738)))
			{
				i = 9;
			}
			else if (sItemType == StringTable.Get(12758))
			{
				i = 10;
			}
			else if (sItemType == StringTable.Get(12778))
			{
				i = 10;
			}
			else if (sItemType == StringTable.Get(12802))
			{
				i = 10;
			}
			else
			{
				i = 10;
			}
			return i;
		}
		
		/// <summary>
		/// Clears the tree and adds one root node per source file, keyed and labelled by its
		/// FilePath. For each folder entry that passes the filter chosen by type, the root path is
		/// removed from FullPath, the rest is split on backslashes, and missing nodes are created
		/// segment by segment. The StringTable.Get(12172) branch accepts every folder. The other
		/// branches keep only entries whose lowercased type contains the string tied to that
		/// branch.
		/// </summary>
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		private void LoadFolderList(string type)
		{
			char separator = '\\';
			treeData.Nodes.Clear();
			foreach (sourceFileList iList in sourceFileListData)
			{
				// Roots always use image 10; the value is then reused for each folder segment.
				int folderImageIndex = 10;
				// FolderList is a form field and is overwritten for each source file.
				FolderList = iList.FolderList;
				string filePath = iList.FilePath;
				TreeNode rootNode = treeData.Nodes.Add(filePath, filePath, folderImageIndex, folderImageIndex);
				if (FolderList != null)
				{
					foreach (clsFolderList lst in FolderList)
					{
						if (type == StringTable.Get(12172))
						{
							string key = "";
							TreeNode nodeFolder = null;
							string fullPath = lst.FullPath;
							if (fullPath != null)
							{
								// Replace removes every occurrence of filePath, not only the
								// leading one.
								fullPath = fullPath.Replace(filePath, "");
								string[] folderNames = fullPath.Split(new char[]
								{
									separator
								});
								foreach (string folderName in folderNames)
								{
									if (folderName != "")
									{
										// The key builds up as the path so far with a trailing
										// separator, for example "A\" and then "A\B\", which makes
										// each key unique within a root.
										key = key + folderName + separator;
										folderImageIndex = getFolderImageIndex(folderName, lst.type);
										// With searchAllChildren set to true, Find searches this
										// root's whole subtree but no other root. The same path
										// under two source files therefore gets separate nodes.
										TreeNode[] foundNodes = rootNode.Nodes.Find(key, true);
										if (foundNodes.Length == 0)
										{
											// nodeFolder is null only while no earlier segment of
											// this path has been handled, so the first new segment
											// goes under the root. Later segments go under the
											// node created or found just before them.
											if (nodeFolder == null)
											{
												nodeFolder = rootNode.Nodes.Add(key, folderName, folderImageIndex, folderImageIndex);
												folderNodes.Add(nodeFolder);
												// lst.TreeNode ends up as the deepest node this
												// entry created. If every segment already existed,
												// it is not set here.
												lst.TreeNode = nodeFolder;
											}
											else
											{
												nodeFolder = nodeFolder.Nodes.Add(key, folderName, folderImageIndex, folderImageIndex);
												folderNodes.Add(nodeFolder);
												lst.TreeNode = nodeFolder;
											}
										}
										else
										{
											// Reusing the existing node lets later segments nest
											// under it instead of being added to the root.
											nodeFolder = foundNodes[0];
										}
										// Each node on the path is expanded, so the deepest folder
										// is visible.
										nodeFolder.Expand();
									}
								}
							}
						}
						else if (type == StringTable.Get(9664))
						{
							// Uses the same segment walk as above, limited to entries whose
							// lowercased type contains this branch's string.
							string key2 = "";
							TreeNode nodeFolder2 = null;
							string fullPath2 = lst.FullPath;
							if (fullPath2 != null && lst.type.ToLower().Contains(StringTable.Get(9664)))
							{
								fullPath2 = fullPath2.Replace(filePath, "");
								string[] folderNames = fullPath2.Split(new char[]
								{
									separator
								});
								foreach (string folderName in folderNames)
								{
									if (folderName != "")
									{
										key2 = key2 + folderName + separator;
										folderImageIndex = getFolderImageIndex(folderName, lst.type);
										TreeNode[] foundNodes = rootNode.Nodes.Find(key2, true);
										if (foundNodes.Length == 0)
										{
											if (nodeFolder2 == null)
											{
												nodeFolder2 = rootNode.Nodes.Add(key2, folderName, folderImageIndex, folderImageIndex);
												folderNodes.Add(nodeFolder2);
												lst.TreeNode = nodeFolder2;
											}
											else
											{
												nodeFolder2 = nodeFolder2.Nodes.Add(key2, folderName, folderImageIndex, folderImageIndex);
												folderNodes.Add(nodeFolder2);
												lst.TreeNode = nodeFolder2;
											}
										}
										else
										{
											nodeFolder2 = foundNodes[0];
										}
										nodeFolder2.Expand();
									}
								}
							}
						}
						else if (type == StringTable.Get(12824))
						{
							// Uses the same walk. The string matched against lst.type differs from
							// the one compared with type.
							string key3 = "";
							TreeNode nodeFolder3 = null;
							string fullPath3 = lst.FullPath;
							if (fullPath3 != null && lst.type.ToLower().Contains(StringTable.Get(9682)))
							{
								fullPath3 = fullPath3.Replace(filePath, "");
								string[] folderNames = fullPath3.Split(new char[]
								{
									separator
								});
								foreach (string folderName in folderNames)
								{
									if (folderName != "")
									{
										key3 = key3 + folderName + separator;
										folderImageIndex = getFolderImageIndex(folderName, lst.type);
										TreeNode[] foundNodes = rootNode.Nodes.Find(key3, true);
										if (foundNodes.Length == 0)
										{
											if (nodeFolder3 == null)
											{
												nodeFolder3 = rootNode.Nodes.Add(key3, folderName, folderImageIndex, folderImageIndex);
												folderNodes.Add(nodeFolder3);
												lst.TreeNode = nodeFolder3;
											}
											else
											{
												nodeFolder3 = nodeFolder3.Nodes.Add(key3, folderName, folderImageIndex, folderImageIndex);
												folderNodes.Add(nodeFolder3);
												lst.TreeNode = nodeFolder3;
											}
										}
										else
										{
											nodeFolder3 = foundNodes[0];
										}
										nodeFolder3.Expand();
									}
								}
							}
						}
						else if (type == StringTable.Get(12844))
						{
							// Uses the same walk. Here too the type filter string differs from the
							// branch's own string.
							string key4 = "";
							TreeNode nodeFolder4 = null;
							string fullPath4 = lst.FullPath;
							if (fullPath4 != null && lst.type.ToLower().Contains(StringTable.Get(12858)))
							{
								fullPath4 = fullPath4.Replace(filePath, "");
								string[] folderNames = fullPath4.Split(new char[]
								{
									separator
								});
								foreach (string folderName in folderNames)
								{
									if (folderName != "")
									{
										key4 = key4 + folderName + separator;
										folderImageIndex = getFolderImageIndex(folderName, lst.type);
										TreeNode[] foundNodes = rootNode.Nodes.Find(key4, true);
										if (foundNodes.Length == 0)
										{
											if (nodeFolder4 == null)
											{
												nodeFolder4 = rootNode.Nodes.Add(key4, folderName, folderImageIndex, folderImageIndex);
												folderNodes.Add(nodeFolder4);
												lst.TreeNode = nodeFolder4;
											}
											else
											{
												nodeFolder4 = nodeFolder4.Nodes.Add(key4, folderName, folderImageIndex, folderImageIndex);
												folderNodes.Add(nodeFolder4);
												lst.TreeNode = nodeFolder4;
											}
										}
										else
										{
											nodeFolder4 = foundNodes[0];
										}
										nodeFolder4.Expand();
									}
								}
							}
						}
						else if (type == StringTable.Get(9708))
						{
							// Uses the same walk, filtered on the same string used to choose the
							// branch.
							string key5 = "";
							TreeNode nodeFolder5 = null;
							string fullPath5 = lst.FullPath;
							if (fullPath5 != null && lst.type.ToLower().Contains(StringTable.Get(9708)))
							{
								fullPath5 = fullPath5.Replace(filePath, "");
								string[] folderNames = fullPath5.Split(new char[]
								{
									separator
								});
								foreach (string folderName in folderNames)
								{
									if (folderName != "")
									{
										key5 = key5 + folderName + separator;
										folderImageIndex = getFolderImageIndex(folderName, lst.type);
										TreeNode[] foundNodes = rootNode.Nodes.Find(key5, true);
										if (foundNodes.Length == 0)
										{
											if (nodeFolder5 == null)
											{
												nodeFolder5 = rootNode.Nodes.Add(key5, folderName, folderImageIndex, folderImageIndex);
												folderNodes.Add(nodeFolder5);
												lst.TreeNode = nodeFolder5;
											}
											else
											{
												nodeFolder5 = nodeFolder5.Nodes.Add(key5, folderName, folderImageIndex, folderImageIndex);
												folderNodes.Add(nodeFolder5);
												lst.TreeNode = nodeFolder5;
											}
										}
										else
										{
											nodeFolder5 = foundNodes[0];
										}
										nodeFolder5.Expand();
									}
								}
							}
						}
						else if (type == StringTable.Get(12882))
						{
							// Uses the same walk, filtered on the same string used to choose the
							// branch.
							string key6 = "";
							TreeNode nodeFolder6 = null;
							string fullPath6 = lst.FullPath;
							if (fullPath6 != null && lst.type.ToLower().Contains(StringTable.Get(12882)))
							{
								fullPath6 = fullPath6.Replace(filePath, "");
								string[] folderNames = fullPath6.Split(new char[]
								{
									separator
								});
								foreach (string folderName in folderNames)
								{
									if (folderName != "")
									{
										key6 = key6 + folderName + separator;
										folderImageIndex = getFolderImageIndex(folderName, lst.type);
										TreeNode[] foundNodes = rootNode.Nodes.Find(key6, true);
										if (foundNodes.Length == 0)
										{
											if (nodeFolder6 == null)
											{
												nodeFolder6 = rootNode.Nodes.Add(key6, folderName, folderImageIndex, folderImageIndex);
												folderNodes.Add(nodeFolder6);
												lst.TreeNode = nodeFolder6;
											}
											else
											{
												nodeFolder6 = nodeFolder6.Nodes.Add(key6, folderName, folderImageIndex, folderImageIndex);
												folderNodes.Add(nodeFolder6);
												lst.TreeNode = nodeFolder6;
											}
										}
										else
										{
											nodeFolder6 = foundNodes[0];
										}
										nodeFolder6.Expand();
									}
								}
							}
						}
					}
				}
				// Checking the root raises AfterCheck, and treeData_AfterCheck then pushes the
				// check down to every node created under it.
				rootNode.Checked = true;
			}
		}
		
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		private void btnClose_Click(object sender, EventArgs e)
		{
			Close();
		}

		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		public SaveData()
		{
			InitializeComponent();
		}

		/// <summary>
		/// FilePath and the text box change only when the dialog returns OK. Cancelling keeps the
		/// earlier destination.
		/// </summary>
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		private void btnBrowse_Click(object sender, EventArgs e)
		{
			FolderBrowserDialog folderDialog = new FolderBrowserDialog();
			if (folderDialog.ShowDialog() == DialogResult.OK)
			{
				FilePath = folderDialog.SelectedPath;
				txtDestination.Text = FilePath;
			}
		}

		/// <summary>
		/// Refuses to start until a destination is chosen. LoadData then runs on a BackgroundWorker
		/// thread. No completion or progress handler is attached here, so this method returns at
		/// once.
		/// </summary>
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		private void btnStart_Click(object sender, EventArgs e)
		{
			if (String.IsNullOrEmpty(FilePath))
			{
				MessageBox.Show("Please Select Destination Folder", pd.pd_title);
				return;
			}
			System.ComponentModel.BackgroundWorker bw = new System.ComponentModel.BackgroundWorker();
			bw.DoWork += new System.ComponentModel.DoWorkEventHandler(LoadData);
			bw.RunWorkerAsync();
		}

		/// <summary>
		/// Setting each child's Checked raises AfterCheck for that child in turn, so the change
		/// cascades through the whole subtree. A change to a child never updates its parent.
		/// </summary>
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		private void treeData_AfterCheck(object sender, TreeViewEventArgs e)
		{
			foreach (TreeNode child in e.Node.Nodes)
			{
				child.Checked = e.Node.Checked;
			}
		}
		
		/// <summary>
		/// Runs once when the form loads. It sets the default export type, builds the tree and
		/// configures the OLM reader with the values tempPath, olmfileInfo, olmfolderInfo and
		/// zipfile hold at that moment.
		/// </summary>
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		private void SaveForm_Load(object sender, EventArgs e)
		{
			ExportAs = StringTable.Get(14350);
			LoadFolderList(StringTable.Get(12172));
			treeData.ExpandAll();
			// The format option panel stays disabled until rdoFormat6 is chosen while
			// chkFormatOption is checked.
			pnlFormatOption.Enabled = false;
			olmReader = new OLMParsing.OLMItemReader();
			olmReader.WorkingFolder = tempPath;
			olmReader.Files = olmfileInfo;
			olmReader.Folders = olmfolderInfo;
			olmReader.Extractor = zipfile;
			// FindString matches on a prefix. If no entry matches it returns -1, which leaves the
			// combo with no selection.
			textFileSize.SelectedIndex = textFileSize.FindString(StringTable.Get(0));
			// Adds eleven export options. Only the first is created with exportcheck set to true.
			ExportDataOption item = new ExportDataOption();
			item.exportcheck = true;
			item.ExportOption = StringTable.Get(16978);
			item.ExportDesc = StringTable.Get(16988);
			exportOptions.Add(item);
			item = new ExportDataOption();
			item.ExportOption = StringTable.Get(17034);
			item.ExportDesc = StringTable.Get(17044);
			exportOptions.Add(item);
			item = new ExportDataOption();
			item.ExportOption = StringTable.Get(17108);
			item.ExportDesc = StringTable.Get(17120);
			exportOptions.Add(item);
			item = new ExportDataOption();
			item.ExportOption = StringTable.Get(17176);
			item.ExportDesc = StringTable.Get(17186);
			exportOptions.Add(item);
			item = new ExportDataOption();
			item.ExportOption = StringTable.Get(17240);
			item.ExportDesc = StringTable.Get(17252);
			exportOptions.Add(item);
			item = new ExportDataOption();
			item.ExportOption = StringTable.Get(17300);
			item.ExportDesc = StringTable.Get(17312);
			exportOptions.Add(item);
			item = new ExportDataOption();
			item.ExportOption = StringTable.Get(17358);
			item.ExportDesc = StringTable.Get(17368);
			exportOptions.Add(item);
			item = new ExportDataOption();
			item.ExportOption = StringTable.Get(17418);
			item.ExportDesc = StringTable.Get(17428);
			exportOptions.Add(item);
			item = new ExportDataOption();
			item.ExportOption = StringTable.Get(17476);
			item.ExportDesc = StringTable.Get(17486);
			exportOptions.Add(item);
			item = new ExportDataOption();
			item.ExportOption = StringTable.Get(17532);
			item.ExportDesc = StringTable.Get(17542);
			exportOptions.Add(item);
			item = new ExportDataOption();
			item.ExportOption = StringTable.Get(17588);
			item.ExportDesc = StringTable.Get(17598);
			exportOptions.Add(item);
			ExportOptionList.AddObjects(exportOptions);
			// Selecting index 0 raises SelectedIndexChanged, which checks the first option and
			// sets ExportAs from its lowercased text.
			ExportOptionList.SelectedIndex = 0;
			// ExportAs is reset to the default and the tree is built again. LoadFolderList clears
			// treeData first, so the roots are rebuilt rather than duplicated.
			ExportAs = StringTable.Get(14350);
			LoadFolderList(StringTable.Get(12172));
			treeData.ExpandAll();
		}
		
		/// <summary>
		/// Among the radio handlers, only this one turns the PST option group on, and its value is
		/// the same one ExportOptionList_SelectedIndexChanged compares against. None of these
		/// handlers test Checked, so each also runs when its button is unchecked.
		/// </summary>
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		private void rdoFormat1_CheckedChanged(object sender, EventArgs e)
		{
			ExportAs = StringTable.Get(14350);
			grpPstOptions.Enabled = true;
		}
		
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		private void rdoFormat2_CheckedChanged(object sender, EventArgs e)
		{
			ExportAs = StringTable.Get(15046);
			grpPstOptions.Enabled = false;
		}
		
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		private void rdoFormat3_CheckedChanged(object sender, EventArgs e)
		{
			ExportAs = StringTable.Get(15056);
			grpPstOptions.Enabled = false;
		}
		
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		private void rdoFormat4_CheckedChanged(object sender, EventArgs e)
		{
			// rdoFormat4 and rdoFormat10 write the same export value.
			ExportAs = StringTable.Get(15016);
			grpPstOptions.Enabled = false;
		}
		
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		private void rdoFormat5_CheckedChanged(object sender, EventArgs e)
		{
			ExportAs = StringTable.Get(15068);
			grpPstOptions.Enabled = false;
		}
		
		/// <summary>
		/// The extra format panel follows chkFormatOption only when this handler runs. Toggling the
		/// check box later is not handled here.
		/// </summary>
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		private void rdoFormat6_CheckedChanged(object sender, EventArgs e)
		{
			ExportAs = StringTable.Get(15314);
			grpPstOptions.Enabled = false;
			if (chkFormatOption.Checked)
			{
				pnlFormatOption.Enabled = true;
			}
			else
			{
				pnlFormatOption.Enabled = false;
			}
		}
		
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		private void rdoFormat7_CheckedChanged(object sender, EventArgs e)
		{
		}
		
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		private void rdoFormat8_CheckedChanged(object sender, EventArgs e)
		{
			ExportAs = StringTable.Get(15026);
			grpPstOptions.Enabled = false;
		}
		
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		private void rdoFormat9_CheckedChanged(object sender, EventArgs e)
		{
			ExportAs = StringTable.Get(15036);
			grpPstOptions.Enabled = false;
		}
		
		/// <summary>
		/// Checks the split size when focus leaves the combo. An empty text or any integer of zero
		/// or more is accepted. "-5" shows the first message and "abc" makes Convert.ToInt32 throw,
		/// which shows the second message. In both cases the text is reset and focus returns to the
		/// combo.
		/// </summary>
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		private void SplitSizeCombo_Leave(object sender, EventArgs e)
		{
            try
            {
                if (textFileSize.Text != "" && Convert.ToInt32(textFileSize.Text) < 0)
                {
                    MessageBox.Show(StringTable.Get(17634), StringTable.Get(17694));
                    textFileSize.Text = StringTable.Get(17720);
                    textFileSize.Focus();
                }
            }
            catch
            {
                MessageBox.Show(StringTable.Get(17726), StringTable.Get(17694));
                textFileSize.Text = StringTable.Get(17720);
                textFileSize.Focus();
            }
        }
		
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		private void Label1_Click(object sender, EventArgs e)
		{
		}
		
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		private void Label2_Click(object sender, EventArgs e)
		{
		}
		
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		private void rdoFormat10_CheckedChanged(object sender, EventArgs e)
		{
			ExportAs = StringTable.Get(15016);
			grpPstOptions.Enabled = false;
		}
		
		/// <summary>
		/// Keeps at most one option checked. When an item becomes checked it is selected and every
		/// other row object is unchecked. Unchecking an item does nothing, so the list can end up
		/// with none checked.
		/// </summary>
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		private void ExportOptionList_ItemChecked(object sender, ItemCheckedEventArgs e)
		{
			OLVListItem oLVListItem = e.Item as OLVListItem;
			if (oLVListItem != null && e.Item.Checked)
			{
				ExportOptionList.SelectedItem = oLVListItem;
				ArrayList arrayList = ObjectListView.EnumerableToArray(ExportOptionList.Objects, true);
				arrayList.Remove(oLVListItem.RowObject);
				ExportOptionList.UncheckObjects(arrayList);
			}
		}
		
		/// <summary>
		/// Keeps the checked item in step with the selection, then takes ExportAs from the selected
		/// option's lowercased text. With nothing selected, the method returns and ExportAs stays
		/// as it was.
		/// </summary>
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		private void ExportOptionList_SelectedIndexChanged(object sender, EventArgs e)
		{
			OLVListItem selectedItem = ExportOptionList.SelectedItem;
			if (selectedItem != null)
			{
				selectedItem.Checked = true;
				ArrayList arrayList = ObjectListView.EnumerableToArray(ExportOptionList.Objects, true);
				arrayList.Remove(selectedItem.RowObject);
				ExportOptionList.UncheckObjects(arrayList);
			}
			object selectedObject = ExportOptionList.SelectedObject;
			if (selectedObject == null)
			{
				return;
			}
			ExportDataOption item = (ExportDataOption)selectedObject;
			ExportAs = item.ExportOption.ToLower();
			// The PST option group is enabled only when the lowercased option text equals the
			// default export string set in SaveForm_Load.
			if (ExportAs == StringTable.Get(14350))
			{
				grpPstOptions.Enabled = true;
			}
			else
			{
				grpPstOptions.Enabled = false;
			}
		}
		
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base Form disposal runs whether or not the designer container exists, so the
            // form's own controls and handle are always released.
            base.Dispose(disposing);
        }
	}
}
