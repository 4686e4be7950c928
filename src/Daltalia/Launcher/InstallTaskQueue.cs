/*
 * Runs the download, unpack, descriptor-save and file-move steps for one URL strictly one after
 * another, starting each task only when the previous one reports success. The first failure stops
 * the chain and raises OnCompleteEvent with false; running out of tasks raises it with true.
 * Progress from the current task is forwarded with this queue attached. Start fills the queue and
 * launches the first task.
 */
using System;
using System.Collections.Generic;



namespace Daltalia.Launcher
{
	public class InstallTaskQueue
	{
		public string url = string.Empty;
		public string filePath = string.Empty;
		public string directoryPath = string.Empty;
		public string infoFilePath = string.Empty;
		public string infoName = string.Empty;
		public string eTag = string.Empty;
		public string tempPath = string.Empty;
		public string tempFile = string.Empty;
		public string directoryName = string.Empty;
		
		private BaseTask currentTask;
		private object lockObject = new object();
		private Queue<BaseTask> taskQueue = new Queue<BaseTask>(); 

		public InstallTaskQueue(string url, string filePath, string directoryPath, string directoryName, string infoName, string eTag, string tempPath)
		{
			this.url = url;
			this.filePath = filePath;
			this.directoryPath = directoryPath;
			this.infoFilePath = tempPath + "/bindesc.xml";
			this.infoName = infoName;
			this.eTag = eTag;
			this.directoryName = directoryName;
			this.tempPath = tempPath;
			// For directoryName "abc" the archive lands at tempPath/downloadabc.bin, the same name
			// DeleteZipFileTask looks for when it discards the archive.
			this.tempFile = tempPath + "/download"+directoryName+".bin";
		}

		public event Action<InstallTaskQueue, float> OnProgressEvent;
		public event Action<InstallTaskQueue, bool> OnCompleteEvent;

		public string Tag
		{
			get
			{
				return url;
			}

		}

		public void Start()
		{
			InitTasks();
			UpdateQueue();
		}

		private void InitTasks()
		{
			lock (lockObject)
			{
				taskQueue.Enqueue(new DowloadTask(url, tempFile));
				taskQueue.Enqueue(new UnPackTask(tempFile, tempPath));
				// The descriptor is written into tempPath, so the following move step carries it
				// into directoryPath along with the unpacked files.
				taskQueue.Enqueue(new SaveETagInfoTask(infoFilePath, infoName, eTag));
				taskQueue.Enqueue(new DeleteZipFileTask(tempPath, directoryPath, directoryName));
			}
		}

		private void TaskComplete(bool val)
		{
			if (val)
			{
				UpdateQueue();
			}
			else
			{
				if(OnCompleteEvent != null)
				{
					OnCompleteEvent(this, false);
				}
			}
		}

		private void TaskProgress (float val)
		{
			if(OnProgressEvent != null)
			{
				OnProgressEvent(this, val);
			}
        }

		private void UpdateQueue()
		{
			// Handlers are taken off the finished task before the next one is attached, so a late
			// event from it is no longer forwarded.
			if (currentTask != null)
			{
				currentTask.OnProgressEvent -= TaskProgress;
				currentTask.OnCompleteEvent -= TaskComplete;
			}
			
			if(taskQueue.Count > 0)
			{
				lock (lockObject)
			    {
					currentTask = taskQueue.Dequeue();
				}
			}
			else
			{
				currentTask = null;
			}

			if (currentTask != null)
			{
				currentTask.OnProgressEvent += TaskProgress;
				currentTask.OnCompleteEvent += TaskComplete;
				currentTask.Start();
			}
			else
			{
				if(OnCompleteEvent != null)
					OnCompleteEvent(this, true);
			}
		}
	}
}
