// Stands in for the SharpBits.Base wrapper of the Windows BITS service (not served): a transfer job that Resume runs
// on a thread of its own. An upload copies each file to its remote name: an http(s) URL gets the file by PUT and the
// receiver's answer becomes the reply (an upload-reply job hands it over in ReplyFileName on Complete); any other
// remote name is a folder path or file URL the file is copied to.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;

namespace SharpBits.Base
{
    public class BitsJob
    {
        private readonly List<BitsFileInfo> files = new List<BitsFileInfo>();
        private readonly JobType jobType;
        private byte[] reply;
        private Thread transfer;
        private volatile JobState state = JobState.Suspended;

        internal BitsJob(string displayName, JobType jobType)
        {
            DisplayName = displayName;
            this.jobType = jobType;
            Progress = new JobProgress();
            ReplyFileName = Path.Combine(Path.GetTempPath(), "BIT" + Guid.NewGuid().ToString("N").Substring(0, 8) + ".tmp");
        }

        public event EventHandler<JobErrorNotificationEventArgs> OnJobError;

        public string DisplayName { get; private set; }

        public uint MinimumRetryDelay { get; set; }

        public NotificationFlags NotificationFlags { get; set; }

        public JobPriority Priority { get; set; }

        public JobState State
        {
            get { return state; }
        }

        public BitsError Error { get; private set; }

        public JobProgress Progress { get; private set; }

        public string ReplyFileName { get; private set; }

        public void AddFile(BitsFileInfo file)
        {
            files.Add(file);
        }

        public void Resume()
        {
            if (state != JobState.Suspended && state != JobState.TransientError && state != JobState.Error)
            {
                return;
            }
            state = JobState.Queued;
            transfer = new Thread(Transfer) { IsBackground = true, Name = DisplayName };
            transfer.Start();
        }

        public void Complete()
        {
            if (state != JobState.Transferred)
            {
                return;
            }
            if (jobType == JobType.UploadReply && reply != null)
            {
                File.WriteAllBytes(ReplyFileName, reply);
            }
            state = JobState.Acknowledged;
        }

        public void Cancel()
        {
            if (state != JobState.Acknowledged)
            {
                state = JobState.Cancelled;
            }
        }

        private void Transfer()
        {
            string context = "local file";
            try
            {
                state = JobState.Connecting;
                ulong total = 0;
                foreach (BitsFileInfo file in files)
                {
                    total += (ulong)new FileInfo(file.LocalName).Length;
                }
                Progress.BytesTotal = total;
                Progress.BytesTransferred = 0;
                foreach (BitsFileInfo file in files)
                {
                    Uri remote;
                    // Only http and https remote names go to a server; BITS itself accepts only
                    // HTTP or HTTPS URLs for upload jobs, so copying to a folder path or file URL
                    // happens only in this stub.
                    if (Uri.TryCreate(file.RemoteName, UriKind.Absolute, out remote) && (remote.Scheme == Uri.UriSchemeHttp || remote.Scheme == Uri.UriSchemeHttps))
                    {
                        context = "remote server";
                        reply = Put(remote, file.LocalName);
                    }
                    else
                    {
                        context = "remote file";
                        string target = remote != null && remote.IsFile ? remote.LocalPath : file.RemoteName;
                        using (FileStream input = File.OpenRead(file.LocalName))
                        using (FileStream output = File.Create(target))
                        {
                            Copy(input, output);
                        }
                    }
                    if (state == JobState.Cancelled)
                    {
                        return;
                    }
                }
                state = JobState.Transferred;
            }
            catch (Exception ex)
            {
                // BITS retries a server it can't reach (transient error) and gives up on any other failure.
                WebException web = ex as WebException;
                bool transient = web != null && (web.Status == WebExceptionStatus.ConnectFailure || web.Status == WebExceptionStatus.NameResolutionFailure);
                Error = new BitsError(context, ex);
                state = transient ? JobState.TransientError : JobState.Error;
                if (!transient && (NotificationFlags & NotificationFlags.JobErrorOccured) != 0 && OnJobError != null)
                {
                    // BITS calls the notification back through COM, which hands an exception of the callback back
                    // to BITS instead of the caller's threads.
                    try
                    {
                        OnJobError(this, new JobErrorNotificationEventArgs(Error));
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        private byte[] Put(Uri remote, string localName)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(remote);
            // The whole file goes up in one plain PUT, whereas the BITS service uploads with its
            // own BITS_POST protocol in fragments, which the receiver must support through the
            // BITS server extension.
            request.Method = "PUT";
            request.ContentType = "application/octet-stream";
            request.ContentLength = new FileInfo(localName).Length;
            request.AllowWriteStreamBuffering = false;
            using (FileStream input = File.OpenRead(localName))
            using (Stream output = request.GetRequestStream())
            {
                state = JobState.Transferring;
                Copy(input, output);
            }
            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
            using (Stream body = response.GetResponseStream())
            using (MemoryStream answer = new MemoryStream())
            {
                body.CopyTo(answer);
                return answer.ToArray();
            }
        }

        private void Copy(Stream input, Stream output)
        {
            state = JobState.Transferring;
            byte[] buffer = new byte[64 * 1024];
            int read;
            while ((read = input.Read(buffer, 0, buffer.Length)) > 0 && state != JobState.Cancelled)
            {
                output.Write(buffer, 0, read);
                Progress.BytesTransferred += (ulong)read;
            }
        }
    }
}
