/*
 * Checks a server for a newer version of the main program, downloads the changed files and
 * restarts that program. When the form loads, a background thread reads the locally saved JSON
 * manifest and the server's JSON manifest and compares their per-file version numbers in
 * CheckUpdateFiles. LoadEnd then posts the result back to the UI thread through the
 * SynchronizationContext captured in OnLoad. If the local version is not older, the main program
 * starts at once. Otherwise the OK button runs Up2date on a thread-pool thread, which downloads
 * each file into a temporary folder, copies it into the application folder, saves the server
 * manifest as the new local one and relaunches. Progress and errors reach the controls through
 * Invoke-based helpers, and most paths end the process with Environment.Exit.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.ServiceModel;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Net.Sockets;
using VALNOTRA.Common;

namespace VALNOTRA.Update {
    using System.Windows.Forms;

    public class UpdateForm : Form {
        private IContainer components;
        private PictureBox pictureBox1;
        private GroupBox groupBox1;
        private Button buttonOK;
        private Button buttonCancel;
        private Label label1;
        private ProgressBar progressBar1;
        private TextBox textBox1;
        private Label labelInfo;
        private Label label2;
        /// <summary>
        /// UI-thread context captured in OnLoad; LoadEnd and Load2End post through it, so it must
        /// be set before the loader thread finishes.
        /// </summary>
        private SynchronizationContext context;
        /// <summary>
        /// Base address for the comma-separated text loader; it is filled only by LoadUpdateUrl and
        /// becomes null when the URL does not parse.
        /// </summary>
        private Uri updateUri;
        /// <summary>
        /// Files to download, filled at the end of DoLoadUp2dateInfo; it stays null until then, and
        /// SetLoading(false) and Up2date both read its Count.
        /// </summary>
        private List<UpdateFileInfo> updateFiles;
        /// <summary>
        /// Local entries whose name no longer appears in the server list, produced as the out value
        /// of CheckUpdateFiles.
        /// </summary>
        private List<UpdateFileInfo> delFiles;

        private string updateInfo = string.Empty;
        /// <summary>
        /// Starts empty rather than null, so that CheckUpdateFiles can treat a missing local
        /// manifest as an empty list.
        /// </summary>
        private List<UpdateFileInfo> localFiles = new List<UpdateFileInfo>();

        private List<UpdateFileInfo> remoteFiles = new List<UpdateFileInfo>();

        public UpdateForm() {
            this.InitializeComponent();
        }

        /// <summary>
        /// Releases the designer component container along with the form when disposing from code.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && this.components != null) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-style layout: a picture on the left, a group with the release notes box, status
        /// label and progress bar, and the OK and Cancel buttons below; the form has no control box
        /// and a fixed border.
        /// </summary>
        private void InitializeComponent() {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(UpdateForm));
            this.pictureBox1 = new PictureBox();
            this.groupBox1 = new GroupBox();
            this.textBox1 = new TextBox();
            this.labelInfo = new Label();
            this.label2 = new Label();
            this.progressBar1 = new ProgressBar();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.label1 = new Label();
            ((ISupportInitialize)this.pictureBox1).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = Properties.Resources.update;
            this.pictureBox1.InitialImage = Properties.Resources.update;
            this.pictureBox1.Location = new Point(12, 12);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(87, 213);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.textBox1);
            this.groupBox1.Controls.Add(this.labelInfo);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.progressBar1);
            this.groupBox1.Location = new Point(117, 4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(307, 222);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            // 
            // textBox1
            // 
            this.textBox1.AcceptsReturn = true;
            this.textBox1.Location = new Point(9, 35);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ScrollBars = ScrollBars.Vertical;
            this.textBox1.Size = new Size(291, 134);
            this.textBox1.TabIndex = 3;
            this.textBox1.KeyDown += new KeyEventHandler(this.textBox1_KeyDown);
            this.textBox1.KeyPress += new KeyPressEventHandler(this.textBox1_KeyPress);
            // 
            // labelInfo
            // 
            this.labelInfo.AutoSize = true;
            this.labelInfo.Location = new Point(6, 172);
            this.labelInfo.Name = "labelInfo";
            this.labelInfo.Size = new Size(127, 14);
            this.labelInfo.TabIndex = 2;
            this.labelInfo.Text = "点击升级开始更新文件";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(3, 12);
            this.label2.Name = "label2";
            this.label2.Size = new Size(127, 14);
            this.label2.TabIndex = 1;
            this.label2.Text = "以下为本次更新内容：";
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new Point(6, 192);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new Size(295, 23);
            this.progressBar1.TabIndex = 0;
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new Point(268, 232);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(75, 27);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = "升级";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(349, 232);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(75, 27);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "取消";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 238);
            this.label1.Name = "label1";
            this.label1.Size = new Size(115, 14);
            this.label1.TabIndex = 0;
            this.label1.Text = "感谢你使用在线升级";
            // 
            // UpdateForm
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new SizeF(7F, 14F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(430, 261);
            this.ControlBox = false;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.pictureBox1);
            this.Font = new Font("Tahoma", 9F);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UpdateForm";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "自动更新";
            ((ISupportInitialize)this.pictureBox1).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Runs on the UI thread, so the context stored here is the one the worker threads later
        /// post back to.
        /// </summary>
        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);
            this.context = SynchronizationContext.Current;
            // With no update address configured there is nothing to check, so the process ends
            // with code 0 before any thread starts.
            if (string.IsNullOrEmpty(CommonHelper.UpdateUrl)) {
                Environment.Exit(0);
                return;
            }
            this.LoadUp2dateInfo();
        }

        /// <summary>
        /// Same threading pattern as LoadUp2dateInfo, but it runs the comma-separated text loader
        /// DoLoadUpdateInfo.
        /// </summary>
        private void LoadUpdateInfo() {
            this.SetLoading(true);
            // The check runs on a dedicated thread so the form stays responsive. The finally block
            // guarantees that LoadEnd is reached whether the load succeeds or throws, and the
            // logged exception is handed to it.
            Thread thread = new Thread(() => {
                Exception ex = null;
                try {
                    this.DoLoadUpdateInfo();
                } catch (Exception exception) {
                    LogHandlerService.DefaultLogger.WriteLog(exception);
                    ex = exception;
                } finally {
                    this.LoadEnd(ex);
                }
            });
            thread.Start();
        }

		#region Load new Method
        /// <summary>
        /// Puts the form into its loading state, then runs the JSON manifest check on a new thread;
        /// LoadEnd always receives the outcome, with null meaning success.
        /// </summary>
        private void LoadUp2dateInfo() {
            //检查升级
            this.SetLoading(true);
            Thread thread = new Thread(() => {
                Exception ex = null;
                try {
                    this.DoLoadUp2dateInfo();
                } catch (Exception exception) {
                    LogHandlerService.DefaultLogger.WriteLog(exception);
                    ex = exception;
                } finally {
                    this.LoadEnd(ex);
                }
            });
            thread.Start();
        }

        /// <summary>
        /// Marshals the load outcome to the UI thread, passing the exception as the Post state
        /// object.
        /// </summary>
        private void LoadEnd(Exception ex) {
            this.context.Post(obj => {
                Exception exception = obj as Exception;
                if (exception != null) {

                    // Network, socket and WCF communication failures get a generic connectivity
                    // message, while any other exception shows its own Message; either way the
                    // process then exits with code 0.
                    if (exception is WebException || exception is SocketException || exception is CommunicationException || exception is EndpointNotFoundException) {
                        MessageBox.Show(this, "无法连接到远程服务器，请检查网络连接后重试", "升级检查失败", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    } else {
                        MessageBox.Show(this, exception.Message, "升级失败", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }

                    Environment.Exit(0);
                } else {
                    // Only reached on success, when updateFiles has been set, so SetLoading(false)
                    // can safely read its Count.
                    this.Text = string.Format("自动更新 | 本地{0}—>最新{1}", CommonHelper.OldVersion, CommonHelper.NewVersion);
                    this.textBox1.Text = this.updateInfo;
                    this.SetLoading(false);
                }

                //更新完毕
                if (new Version(CommonHelper.OldVersion) >= new Version(CommonHelper.NewVersion)) {
                    this.StartMain();
                }
            }, ex);
        }

        /// <summary>
        /// Variant of LoadEnd that also starts the main program when no file needs downloading.
        /// Because StartMain ends the process, the title and text updates below it only run when an
        /// update is pending.
        /// </summary>
        private void Load2End(Exception ex) {
            this.context.Post(obj => {
                Exception exception = obj as Exception;
                if (exception != null) {
                    if (exception is WebException || exception is SocketException || exception is CommunicationException || exception is EndpointNotFoundException) {
                        MessageBox.Show(this, "无法连接到远程服务器，请检查网络连接后重试", "升级检查失败", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    } else {
                        MessageBox.Show(this, exception.Message, "升级失败", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }

                    Environment.Exit(0);
                    return;
                }

                //更新完毕
                if (new Version(CommonHelper.OldVersion) >= new Version(CommonHelper.NewVersion) || updateFiles.Count == 0) {
                    this.StartMain();
                }
                this.Text = string.Format("自动更新 | 本地{0} >> 最新{1}", CommonHelper.OldVersion, CommonHelper.NewVersion);
                this.textBox1.Text = this.updateInfo;
                this.SetLoading(false);
            }, ex);
        }

        /// <summary>
        /// Loading shows a marquee bar and disables OK. Leaving the loading state shows the count
        /// of files to update, which needs updateFiles to be non-null.
        /// </summary>
        private void SetLoading(bool isLoading) {
            this.buttonOK.Enabled = !isLoading;
            this.labelInfo.Text = isLoading ? "正在加载更新文件..." : string.Format("有{0}个文件需要更新，请点击升级按钮", this.updateFiles.Count);
            this.progressBar1.Style = isLoading ? ProgressBarStyle.Marquee : ProgressBarStyle.Blocks;
        }

		/// <summary>
		/// Reads the local manifest from the application folder with shared read/write access in
		/// GB2312. A missing or empty file leaves localJasonObject null.
		/// </summary>
		private void DoLoadUp2dateInfo() {
            //读取本地文件信息
            JObject localJasonObject = null;
            JObject serverJasonObject = null;
            string path = Path.Combine(CommonHelper.AppBaseFolder, CommonHelper.UpdateInfoFileName);
            if (File.Exists(path)) {
                using (FileStream fs = File.Open(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)) {
                    using (StreamReader sr = new StreamReader(fs, Encoding.GetEncoding("GB2312"))) {
                        // The raw text is also kept on CommonHelper alongside the parsed object.
                        CommonHelper.LocalVersionJasonString = sr.ReadToEnd();
                        if (!string.IsNullOrEmpty(CommonHelper.LocalVersionJasonString))
                        {
                            localJasonObject = JObject.Parse(CommonHelper.LocalVersionJasonString);
                        }
                    }
                }
            }

            //读取远程版本
            CommonHelper.RunRetryAction(() => {
                using (WebClient webClient = new WebClient()) {
                    Uri uri = new Uri(CommonHelper.UpdateUrl);
                    using (Stream stream = webClient.OpenRead(uri)) {
                        using (StreamReader streamReader = new StreamReader(stream, Encoding.GetEncoding("GB2312"))) {
                            CommonHelper.ServerVersionJasonString = streamReader.ReadToEnd();
                            if (!string.IsNullOrEmpty(CommonHelper.ServerVersionJasonString))
                            {
                                serverJasonObject = JObject.Parse(CommonHelper.ServerVersionJasonString);
                            }
                        }
                    }
                }
            }, 3);
            
            //解析
            if (localJasonObject != null) {
                CommonHelper.OldVersion = localJasonObject[CommonHelper.VersionKey].ToString();
            } else {
                CommonHelper.OldVersion = "0.0.0.0";
            }
            // An empty server response leaves the object null. The exception raised here reaches
            // LoadEnd, which shows its message and exits.
            if (serverJasonObject == null) {
                throw new Exception("访问升级服务器失败。请检查网络或联系软件管理人员。");
            }
            CommonHelper.NewVersion = serverJasonObject[CommonHelper.VersionKey].ToString();
            updateInfo = serverJasonObject[CommonHelper.CommentKey].ToString();
            // When the server gives no release notes, the text box shows a one-line summary of the
            // current and new version instead.
            if (string.IsNullOrEmpty(updateInfo)) {
                updateInfo = string.Format("当前版本：{0} | 升级后版本：{1}", CommonHelper.OldVersion, CommonHelper.NewVersion);
            }

            //获取本地、远程列表信息
            if (localJasonObject != null) {
                localFiles = this.GetFilieInfoFromJason(localJasonObject[CommonHelper.UpdateInfoKey].Children());
            }
            remoteFiles = this.GetFilieInfoFromJason(serverJasonObject[CommonHelper.UpdateInfoKey].Children());
            //获取更新文件
            updateFiles = this.CheckUpdateFiles(out delFiles);
        }

        /// <summary>
        /// Each token is re-deserialized as a string dictionary. The "name", "url" and "ver" values
        /// become Name, Path and an int Version; for example, "ver": "3" gives Version 3. A missing
        /// key or a non-numeric ver throws, and that fails the whole load.
        /// </summary>
        private List<UpdateFileInfo> GetFilieInfoFromJason(IEnumerable<JToken> jasons) {
            List<UpdateFileInfo> result = new List<UpdateFileInfo>();
            foreach (var jason in jasons) {
                Dictionary<string, string> item = JsonConvert.DeserializeObject<Dictionary<string, string>>(jason.ToString());
                UpdateFileInfo file = new UpdateFileInfo() {
                    Name = item["name"], Path=item["url"], Version=int.Parse(item["ver"])
                };
                result.Add(file);
            }
            return result;
        }
        #endregion 

		#region Load Method(obsolete)
        /// <summary>
        /// Loader for a plain-text format, kept under its own region. It reads version strings and
        /// "name,path,version" package lines from files next to the application and from the same
        /// names under updateUri.
        /// </summary>
        private void DoLoadUpdateInfo()
        {
            if (CommonHelper.ValidateVersion() == false)
            {
                string oldVersionPath = Path.Combine(CommonHelper.AppBaseFolder, CommonHelper.VersionFile);
                try
                {
                    if (File.Exists(oldVersionPath))
                    {
                        using (FileStream fs = File.Open(oldVersionPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                        {
                            using (StreamReader sr = new StreamReader(fs, Encoding.GetEncoding("GB2312")))
                            {
                                CommonHelper.OldVersion = sr.ReadToEnd();
                            }
                        }
                    }
                    else
                    {
                        CommonHelper.OldVersion = "0.0.0.0";
                    }
                }
                catch (Exception ex)
                {
                    LogHandlerService.DefaultLogger.WriteLog(ex);
                    CommonHelper.OldVersion = "0.0.0.0";
                }
                finally
                {
                    if (string.IsNullOrEmpty(CommonHelper.OldVersion))
                    {
                        CommonHelper.OldVersion = "0.0.0.0";
                    }
                }

                using (WebClient webClient = new WebClient())
                {
                    // The random Guid query parameter makes each request address distinct. A
                    // failure here is not caught and propagates to LoadEnd.
                    using (Stream stream = webClient.OpenRead(new Uri(this.updateUri, CommonHelper.VersionFile + "?Guid=" + Guid.NewGuid())))
                    {
                        using (StreamReader streamReader = new StreamReader(stream, Encoding.GetEncoding("GB2312")))
                        {
                            CommonHelper.NewVersion = streamReader.ReadToEnd();
                        }
                    }
                }

            }

            // A failure to fetch the release notes is only logged, and the summary line is shown
            // instead.
            try
            {
                using (WebClient webClient = new WebClient())
                {
                    using (Stream stream = webClient.OpenRead(new Uri(this.updateUri, CommonHelper.UpdateInfoFile + "?Guid=" + Guid.NewGuid())))
                    {
                        using (StreamReader streamReader = new StreamReader(stream, Encoding.GetEncoding("GB2312")))
                        {
                            updateInfo = streamReader.ReadToEnd();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogHandlerService.DefaultLogger.WriteLog(ex);
                updateInfo = string.Format("当前版本：{0} | 升级后版本：{1}", CommonHelper.OldVersion, CommonHelper.NewVersion);
            }
            finally
            {
                if (string.IsNullOrEmpty(updateInfo))
                {
                    updateInfo = string.Format("当前版本：{0} | 升级后版本：{1}", CommonHelper.OldVersion, CommonHelper.NewVersion);
                }
            }

	            // Each local line is split on commas. Lines with fewer than three fields are
	            // ignored, a later line with an already-seen name is skipped, and a line whose
	            // version is not an integer is logged and skipped. Any failure outside the
	            // per-line handling clears localFiles, so every remote file would then count as
	            // new.
	            try
	            {
	                string path1 = Path.Combine(CommonHelper.AppBaseFolder, CommonHelper.PackageFile);
	                if (File.Exists(path1))
	                {
	                    using (FileStream fs = File.Open(path1, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
	                    {
	                        using (StreamReader sr = new StreamReader(fs, Encoding.GetEncoding("GB2312")))
	                        {
                                string lineString = string.Empty;
	                            while (!sr.EndOfStream)
	                            {
                                    try
                                    {
                                        lineString = sr.ReadLine();
                                        string[] infos = lineString.Split(',');
                                        if (infos.Length >= 3 && !this.localFiles.Any(f => f.Name.Equals(infos[0])))
                                        {
                                            this.localFiles.Add(new UpdateFileInfo{Name = infos[0], Path = infos[1], Version = int.Parse(infos[2])});
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        LogHandlerService.DefaultLogger.WriteLog(ex);
                                    }
	                            }
	                        }
	                    }
	                }
	            }
	            catch (Exception ex)
	            {
	                LogHandlerService.DefaultLogger.WriteLog(ex);
	                this.localFiles.Clear();
	            }

            // Remote package lines are parsed the same way but without the duplicate-name check.
            // Errors opening the stream are not caught here and propagate to LoadEnd.
            using (WebClient webClient = new WebClient())
            {
                using (Stream stream = webClient.OpenRead(new Uri(this.updateUri, CommonHelper.PackageFile + "?Guid=" + Guid.NewGuid())))
                {
                    using (StreamReader streamReader = new StreamReader(stream, Encoding.GetEncoding("GB2312")))
                    {
                        string lineString = string.Empty;
                        while (!streamReader.EndOfStream)
                        {
                            try
                            {
                                lineString = streamReader.ReadLine();
                                string[] infos = lineString.Split(',');
                                if (infos.Length >= 3)
                                {
                                    this.remoteFiles.Add(new UpdateFileInfo { Name = infos[0], Path = infos[1], Version = int.Parse(infos[2]) });
                                }
                            }
                            catch (Exception ex)
                            {
                                LogHandlerService.DefaultLogger.WriteLog(ex);
                            }
                        }
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// A malformed UpdateUrl is logged and leaves updateUri null instead of throwing.
        /// </summary>
        private void LoadUpdateUrl() {
            try {
                this.updateUri = new Uri(CommonHelper.UpdateUrl);
            } catch (Exception exception) {
                LogHandlerService.DefaultLogger.WriteLog(exception);
                this.updateUri = null;
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread, so all UI output goes through ShowInfo and ShowError. The
        /// order matters: download into the temporary folder, copy it over the application folder,
        /// save the server manifest, delete the temporary folder, then relaunch.
        /// </summary>
        private void Up2date()
        {
            this.ShowInfo("正在准备更新...");
            try
            {
                if (updateFiles.Count > 0)
                {
                    bool result = this.DownloadFileAsync(updateFiles);
                    if (result)
                    {
                        //拷贝文件
                        this.ShowInfo("正在复制升级文件...");
                        string tmpFolder = CommonHelper.GetFolderPath(CommonHelper.UpdateFolder);
                        // CopyAllInDirectory is called with null as its third argument; it copies
                        // the contents of the temporary folder into the application folder.
                        CommonHelper.CopyAllInDirectory(tmpFolder, CommonHelper.AppBaseFolder, null);
                        //save Version
                        this.ShowInfo("正在保存升级信息...");
                        // Saving the server manifest as the local one makes the next run compare
                        // against the newly installed versions.
                        this.SaveUpdateInfo(CommonHelper.ServerVersionJasonString);

                        //清除临时文件
                        this.ShowInfo("正在清除临时文件...");
                        CommonHelper.DeepDeleteFolder(tmpFolder, true);
                    } else
                    {
                        this.ShowError("升级失败", "下载升级文件失败，请检查网络后重新启动软件进行升级。");
                        Application.Exit();
                    }
                }
                else
                {
                    //save Version
                    this.SaveUpdateInfo(CommonHelper.ServerVersionJasonString);
                }
                //starup
                this.ShowInfo("升级完毕，正在启动软件...");
                // StartMain ends the process itself, with exit code 1.
                this.StartMain();
            }
            catch (Exception ex)
            {
                LogHandlerService.DefaultLogger.WriteLog(ex);
                // Uses the same network-error classification as LoadEnd before exiting with code
                // 0; the finally block also exits with code 0 on any path that reaches it.
                if (ex is WebException || ex is SocketException || ex is CommunicationException || ex is EndpointNotFoundException)
                {
                    this.ShowError("升级失败", "无法连接到远程服务器，请检查网络连接后重试。");
                }
                else
                {
                    this.ShowError("升级失败", ex.Message);
                }

                Environment.Exit(0);
            }
            finally
            {
                Environment.Exit(0);
            }
        }

        /// <summary>
        /// Chooses what to download by comparing local and remote entries by Name. For example,
        /// local a v1, b v2, c v1 against remote a v2, b v2, d v1 returns a and d, and reports c
        /// for deletion.
        /// </summary>
        private List<UpdateFileInfo> CheckUpdateFiles(out List<UpdateFileInfo> needDelFiles)
        {
            List<UpdateFileInfo> result = new List<UpdateFileInfo>();
            needDelFiles = new List<UpdateFileInfo>();
            // With no local entries, the remote list itself is returned, not a copy, and nothing
            // is marked for deletion. With no remote entries, nothing is downloaded and nothing is
            // marked for deletion either.
            if (!localFiles.Any())
            {
                return remoteFiles;
            }
            if (!remoteFiles.Any())
            {
                return result;
            }

            result.AddRange(remoteFiles);

            // Every remote file starts out as needed. A local entry matching by name removes that
            // remote entry unless the local version is strictly lower. Only the first remote entry
            // with that name is compared.
            foreach (UpdateFileInfo info in localFiles)
            {
                bool found = false;
                foreach (UpdateFileInfo info2 in remoteFiles)
                {
                    if (info2.Name == info.Name)
                    {
                        found = true;
                        if (info.Version < info2.Version)
                        {
                            break;
                        }
                        result.Remove(info2);
                        break;
                    }
                }

                if (!found)
                {
                    needDelFiles.Add(info);
                }
            }

            return result;
        }

        /// <summary>
        /// Downloads the files one at a time into the temporary update folder. Each file gets up to
        /// three attempts with a 2-second pause between them, and the fourth try throws the last
        /// error or a generic message. The return value is the success flag of the last attempt, so
        /// an empty list returns false.
        /// </summary>
        private bool DownloadFileAsync(List<UpdateFileInfo> files)
        {
            int totalCount = files.Count;
            int flag = 0;
            int setTimeOut = 180;
            bool isTimeOut = false;
            bool success = false;
            Exception error = null;
            if (files != null && files.Count > 0) {
                object lockObj = new object();
                bool isFinishedOne = false;
                DateTime startTime = DateTime.Now;
                //先清空下载文件夹
                string destPath = CommonHelper.GetFolderPath(CommonHelper.UpdateFolder);
                // The download folder is emptied first, passing false to DeepDeleteFolder, so
                // leftovers from an earlier run are not copied into the application.
                CommonHelper.DeepDeleteFolder(destPath, false);

                for (int n = 1; n <= totalCount; n++)
                {
                    lock (lockObj)
                    {
                        isFinishedOne = false;
                    }
                    isTimeOut = false;
                    success = false;
                    //重试次数
                    flag++;
                    if (flag > 3)
                    {
                        if (error != null)
                        {
                            throw error;
                        }
                        throw new Exception("下载升级文件失败，请检查网络后重新启动软件进行升级。");
                    }
                    else if (flag > 1)
                    {//sleep2s
                        Thread.Sleep(2000);
                    }
                    success = false;
                    UpdateFileInfo file = files[n-1];
                    this.ShowDownloadInfo(file.Name, n, totalCount, 0,0, 0);
                    //path
                    string downloadFile = Path.Combine(destPath, file.Name);
                    // Rejects names that resolve outside the download folder, such as one
                    // containing "..\", before anything is written.
                    if (!IsInsideFolder(destPath, downloadFile))
                    {
                        throw new Exception("升级文件名无效：" + file.Name);
                    }
                    if (File.Exists(downloadFile))
                    {
                        File.Delete(downloadFile);
                    }

                    WebClient webClient = new WebClient();
                    // Each progress event resets startTime, so the 180-second timeout measures
                    // time without progress rather than total download time. A reported total of 0
                    // is shown as 100 percent.
                    webClient.DownloadProgressChanged += (obj, e) =>
                    {
                        //update DateTime
                        startTime = DateTime.Now;
                        this.ShowDownloadInfo(file.Name, n, totalCount, e.BytesReceived, e.TotalBytesToReceive, e.TotalBytesToReceive == 0 ? 100 : e.ProgressPercentage);
                    };
                    // Runs when the async download ends, including after CancelAsync. Archives are
                    // unpacked with CommonHelper.UnZip into the application folder and then
                    // deleted; other files stay in the download folder for the later copy. The
                    // client is disposed here, and isFinishedOne is set last under the lock to
                    // release the waiting loop.
                    webClient.DownloadFileCompleted += (obj, e) => {
                        if (!e.Cancelled && e.Error == null)
                        {
                            if (file.IsZipFile)
                            {
                                try
                                {
                                    CommonHelper.UnZip(downloadFile, CommonHelper.AppBaseFolder, CommonHelper.UpdateFolder);//解压文件
                                    File.Delete(downloadFile);
                                    error = null;
                                    success = true;
                                }
                                catch (Exception ex)
                                {
                                    error = ex;
                                    success = false;
                                }
                            }
                            else
                            {
                                success = true;
                            }
                            
                        }
                        else
                        {
                            error = e.Error;
                            success = false;
                        }
                        var tmpObj = obj as WebClient;
                        if (tmpObj != null)
                        {
                            tmpObj.Dispose();
                        }
						//set flag
                        lock (lockObj)
                        {
                            isFinishedOne = true;
                        }
                    };
                    startTime = DateTime.Now;
                    // A fresh Guid query parameter gives each attempt a distinct address.
                    Uri uri = new Uri(file.Path + "?Guid=" + Guid.NewGuid().ToString());
                    LogHandlerService.DefaultLogger.WriteLog(uri.ToString());
                    webClient.DownloadFileAsync(uri, downloadFile);
                    // Polls the completion flag under the lock until the handler sets it. Once no
                    // progress has arrived for setTimeOut seconds, the download is cancelled and
                    // the attempt is counted as failed.
                    while (true)
                    {
                        bool isFinished = false;
                        lock (lockObj)
                        {
                            isFinished = isFinishedOne;
                        }
                        if (isFinished) {
                            break;
                        }
                        if ((DateTime.Now - startTime).TotalSeconds >= setTimeOut)
                        {
                            isTimeOut = true;
                            webClient.CancelAsync();
                        }
                    }
                    if (!success || isTimeOut)
                    {
                        n--;
                    }
                    else
                    {
                        flag = 0;
                    }
                    
                }
            }
            return success;
        }

        /// <summary>
        /// Normalizes both paths. The root gets a trailing separator so a sibling such as "update2"
        /// is not taken as inside "update", and the length check rejects the folder itself. The
        /// comparison ignores case; an empty folder means the current directory.
        /// </summary>
        private static bool IsInsideFolder(string folder, string path) {
            string root = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()) && !root.EndsWith(Path.AltDirectorySeparatorChar.ToString())) {
                root += Path.DirectorySeparatorChar;
            }
            string full = Path.GetFullPath(path);
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase) && full.Length > root.Length;
        }

        /// <summary>
        /// Formats the file counter and the received and total sizes, then updates the label and
        /// the progress bar together.
        /// </summary>
        private void ShowDownloadInfo(string name, int current, int total, long size, long totalSize, int percentage) {
            string info = string.Format("正在下载升级文件（{0}/{1}）进度：{2}/{3}", current, total, this.ConvertSize(size), this.ConvertSize(totalSize));
            this.ShowInfo(info, percentage);
        }

        /// <summary>
        /// Sizes below 1024 KB are shown as whole kilobytes (800,000 bytes gives "781KB"). Larger
        /// sizes are shown as megabytes from the truncated kilobyte count (5,500,000 bytes gives
        /// 5371 KB, shown as "5.2MB").
        /// </summary>
        private string ConvertSize(long bytes) {
            long num = bytes / 1024L;
            long num2 = num / 1024L;
            if (num2 > 0L) {
                return (num / 1024f).ToString("F1") + "MB";
            }
            return num + "KB";
        }

        /// <summary>
        /// When called from a worker thread, it re-invokes itself synchronously on the progress
        /// bar's UI thread.
        /// </summary>
        private void ShowInfo(string info) {
            if (this.progressBar1.InvokeRequired) {
                Action<string> invoke = this.ShowInfo;
                this.progressBar1.Invoke(invoke, new object[] { info });
                return;
            }
            this.labelInfo.Text = info;
        }

        /// <summary>
        /// The percentage is assigned directly to the progress bar's Value, so it must fall within
        /// the bar's Minimum and Maximum range.
        /// </summary>
        private void ShowInfo(string info, int p) {
            if (this.progressBar1.InvokeRequired) {
                Action<string, int> invoke = this.ShowInfo;
                this.progressBar1.Invoke(invoke, new object[] { info, p });
                return;
            }
            this.labelInfo.Text = info;
            this.progressBar1.Value = p;
        }

        /// <summary>
        /// Invokes itself on the form's thread so the message box has the form as its owner.
        /// </summary>
        private void ShowError(string caption, string text) {
            if (this.InvokeRequired) {
                this.Invoke((Action<string, string>)ShowError, caption, text);
                return;
            }
            MessageBox.Show(this, text, caption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }

        /// <summary>
        /// Writes one "name,path,version" line per file, the format the text loader reads back.
        /// FileMode.Create replaces any existing file, while an empty or null list leaves the file
        /// untouched.
        /// </summary>
        private void SavePackages(List<UpdateFileInfo> files)
        {
            if (files != null && files.Any())
            {
                StringBuilder builder = new StringBuilder();
                foreach (UpdateFileInfo file in files)
                {
                    builder.AppendLine(string.Format("{0},{1},{2}", file.Name, file.Path, file.Version));
                }

                string updateFilePath = Path.Combine(CommonHelper.AppBaseFolder, CommonHelper.PackageFile);

                using (var fs = File.Open(updateFilePath, FileMode.Create))
                {
                    using (var sw = new StreamWriter(fs, Encoding.GetEncoding("GB2312")))
                    {
                        sw.Write(builder.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Writes CommonHelper.NewVersion to the local version file that the text loader reads as
        /// the old version.
        /// </summary>
        private void SaveVersion(string version)
        {
            string oldVersionPath = Path.Combine(CommonHelper.AppBaseFolder, CommonHelper.VersionFile);
            using (var fs = File.Open(oldVersionPath, FileMode.Create))
            {
                using (var sw = new StreamWriter(fs, Encoding.GetEncoding("GB2312")))
                {
                    sw.Write(CommonHelper.NewVersion);
                }
            }
        }

        /// <summary>
        /// Overwrites the local JSON manifest with CommonHelper.ServerVersionJasonString, the
        /// server text fetched during loading.
        /// </summary>
        private void SaveUpdateInfo(string jasonString)
        {
            string oldVersionPath = Path.Combine(CommonHelper.AppBaseFolder, CommonHelper.UpdateInfoFileName);
            using (var fs = File.Open(oldVersionPath, FileMode.Create))
            {
                using (var sw = new StreamWriter(fs, Encoding.GetEncoding("GB2312")))
                {
                    sw.Write(CommonHelper.ServerVersionJasonString);
                }
            }
        }

        /// <summary>
        /// Deletes each non-archive entry at its Path relative to the application folder. Each
        /// failure is logged and the loop continues with the next file.
        /// </summary>
        private void DeleteFiles(List<UpdateFileInfo> files)
        {
            if (files != null && files.Any())
            {
                foreach (UpdateFileInfo file in files)
                {
                    if (!file.IsZipFile)
                    {
                        string tmpFile = Path.Combine(CommonHelper.AppBaseFolder, file.Path);
                        try
                        {
                            File.Delete(tmpFile);
                        }
                        catch (Exception ex)
                        {
                            LogHandlerService.DefaultLogger.WriteLog(ex);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Kills every running process with the main executable's name, then starts that executable
        /// from this program's base directory. The finally block exits with code 1 even if the
        /// launch failed, so no caller's later lines run.
        /// </summary>
        private void StartMain()
        {
            try
            {
                foreach (Process p in Process.GetProcessesByName(CommonHelper.MainExeName))
                {
                    p.Kill();
                }
                string starupPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, CommonHelper.MainExeName + ".exe");
                Process.Start(starupPath);
            }
            catch (Exception ex) {
                LogHandlerService.DefaultLogger.WriteLog(ex);
            }
            finally
            {
                Environment.Exit(1);
            }
        }

		#region UI Code
        /// <summary>
        /// Disabling the button first prevents a second update run, and the work goes to the thread
        /// pool so the form keeps repainting while Up2date reports progress.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e) {
            this.buttonOK.Enabled = false;
            ThreadPool.QueueUserWorkItem(obj => this.Up2date());
        }

        /// <summary>
        /// Asks for confirmation and exits with code 0 only if the user chooses OK.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e) {
            this.DialogResult = DialogResult.Cancel;
            DialogResult dr = MessageBox.Show(this, "取消升级将无法正常使用软件，你确定取消升级么？", "取消", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
            if (dr == DialogResult.OK) {
                Environment.Exit(0);
            }
        }

        /// <summary>
        /// Marking key events handled keeps the release notes from being edited by typing.
        /// </summary>
        private void textBox1_KeyDown(object sender, KeyEventArgs e) {
            e.Handled = true;
        }

        private void textBox1_KeyPress(object sender, KeyPressEventArgs e) {
            e.Handled = true;
        }
        #endregion
    }
}
