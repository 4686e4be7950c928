using System;
using System.IO;
using UnityEngine;
using Daltalia.Launcher;

/// <summary>
/// Загрузка файлов. Установка через запись из потока а не запись по байтово.
/// </summary>
public class FileInstaller
{
    #region Локальные переменные

    private InstallManager installerManager;     

    /// <summary>
    /// Обновление прогресса хранится локально, так как фоновые потоки не взаимодействуют с GameObject.
    /// </summary>
    private float lastProgress;

    /// <summary>
    /// Прогресс установки который меняет фоновый поток.
    /// </summary>
    private float progressInstall;

    /// <summary>
    /// Ссылка на загрузку.
    /// </summary>
    private string url = String.Empty;

    /// <summary>
    /// Путь для сохранения.
    /// </summary>
    private string filePath = string.Empty;

    /// <summary>
    /// Путь для сохранения.
    /// </summary>
    private string directoryPath = String.Empty;


    /// <summary>
    /// Имя директории с файлами сборки.
    /// </summary>
    private string infoName = String.Empty;

    /// <summary>
    /// Путь установки во временную папку.
    /// </summary>
    private string tempPath = String.Empty;

    /// <summary>
    /// Флаг распаковки для конца работы.
    /// </summary>
    private bool completeFlag;

    /// <summary>
    /// Флаг ошибки.
    /// </summary>
    private bool errorFlag;

    /// <summary>
    /// Thi is eTag of install.
    /// </summary>
    private string eTag = string.Empty;

    private string directoryName = string.Empty;

    private object lockObject = new object();
    #endregion//

    public event Action<object, EventArgs> Progress;
    public event Action<object, EventArgs> Complete;
    public event Action<object, EventArgs> Error;


    public FileInstaller()
    {
        installerManager = InstallManager.Instance;
    }

    private float LastProgress
    {
        get
        {
            lock (lockObject)
            {
                return lastProgress;
            }
        }

        set
        {
            lock (lockObject)
            {
                lastProgress = value;
            }
        }
    }

    private float ProgressInstall
    {
        get
        {
            lock (lockObject)
            {
                return progressInstall;
            }
        }

        set
        {
            lock (lockObject)
            {
                progressInstall = value;
            }
        }
    }

    private bool CompleteFlag
    {
        get
        {
            lock (lockObject)
            {
                return completeFlag;
            }
        }

        set
        {
            lock (lockObject)
            {
                completeFlag = value;
            }
        }
    }

    private bool ErrorFlag
    {
        get
        {
            lock (lockObject)
            {
                return errorFlag;
            }
        }

        set
        {
            lock (lockObject)
            {
                errorFlag = value;
            }
        }
    }


    void Init()
    {
        this.LastProgress = 0;
        this.ProgressInstall = 0;
        this.CompleteFlag = false;
        this.ErrorFlag = false;
    }

    /// <summary>
    /// Gets a current task install from url.
    /// If task install not exist, return null.
    /// </summary>
    /// <param name="_url"></param>
    /// <returns></returns>
    public InstallTaskQueue GetInstaller(string _url)
    {
        return installerManager.GetInstallTask(_url);
    }

    /// <summary>
    /// Checking the installation for url.
    /// </summary>
    /// <param name="_url"></param>
    /// <returns></returns>
    public bool IsInstalling(string _url)
    {
        return installerManager.IsInstalling(_url);
    }

    /// <summary>
    /// Функция базового метода установки файла.
    /// </summary>
    /// <param name="url"> Ссылка на файл.</param>
    /// <param name="filePath"> Путь сохранения.</param>
    /// <param name="progress"> Идекатор прогресса.</param>
    /// <returns> </returns>
    public void In(string url, string filePath, string directoryPath, string directoryName, string infoName, string eTag, out float progress)
    {
        progress = 0;

        this.Init();

        this.tempPath = directoryPath + "/temp";
        this.url = url;
        this.filePath = filePath;
        this.directoryPath = directoryPath;
        this.infoName = infoName;
        this.eTag = eTag;

        this.directoryName = directoryName;

        InstallTaskQueue installTask = null;

        if (installerManager.IsInstalling(url))
        {
            installTask = installerManager.GetInstallTask(url);
        }
        else
        {
            installTask = new InstallTaskQueue(url, filePath, directoryPath, directoryName, infoName,
                eTag, tempPath);

            installerManager.AddInstallTask(url, installTask);

            installTask.Start();
        }

        installTask.OnCompleteEvent += OnCompleteEvent;
        installTask.OnProgressEvent += OnProgressEvent;
    }

    private void OnProgressEvent(InstallTaskQueue arg1, float progress)
    {
        ProgressInstall = progress;
    }

    private void OnCompleteEvent(InstallTaskQueue arg1, bool success)
    {
        this.CompleteFlag = true;
        this.ErrorFlag = !success;

        if (this.ErrorFlag)
        {
            Debug.LogWarning("uScriptAct_InstallFiles Error!");
        }
    }

    /// <summary>
    /// Обновление состояния.
    /// </summary>
    /// <param name="progress">Значение прогресса.</param>
    /// <returns>Состояние выполнения скрипта</returns>
    public bool UpdateProgress(out float progress)
    {
        progress = ProgressInstall;

        if (LastProgress != progress)
        {
            LastProgress = progress;

            if (Progress != null)
            {
                Progress(this, new EventArgs());
            }
        }

        if (ErrorFlag)
        {
            if (Error != null)
            {
                Error(this, null);
            }
            return false;
        }

        if (CompleteFlag)
        {
            SetNoBackUpFlag();

            if (Complete != null)
            {
                Complete(this, new EventArgs());
            }

            return false;
        }

        return true;
    }

    #region Приватные методы

    /// <summary>
    /// Установка флага бекапа.
    /// </summary>
    private void SetNoBackUpFlag()
    {
        string[] files = Directory.GetFiles(directoryPath);
        for (int i = 0; i < files.Length; ++i)
        {
        }
    }
    #endregion//
}
