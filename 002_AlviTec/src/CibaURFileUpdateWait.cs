/// <summary>
/// Reports the state of the resource update process. Other code sets the isDoneImp and isErrorImp
/// flags, and keepWaiting stays true until either flag is set. In the Download state, progress is
/// the ratio of bytes downloaded; in the other states it is the ratio of files, and it is 0 when
/// the total is 0. textProgress shows megabytes with one decimal above 1 MiB, for example
/// "1.5mb/3.0mb", and kilobytes otherwise. Setting messageImp tags the text with the current state
/// name and logs it, so state should be updated first.
/// </summary>
public class CibaURFileUpdateWait : CibaAsyncResourceWait {

    public enum State {
        Extract,
        Compare,
        Download,
        Collate,
        CheckRemoteIndexFile,
        DownloadLocalIndexFile,
        FilterAndSortData,
        DownloadFiles,
    }
    
    public State state;

    public bool isDoneImp;
    public bool isErrorImp;

    public int total = 0; // 总文件数
    public int current = 0;// 当前进度
    public long totalSize = 0;// 下载的文件总大小
    public long currentSize = 0;// 当前下载大小
    public long downloadSpeed = 0;// byte/s

    public override bool isError {
        get {
            return isErrorImp;
        }
    }

    public override bool isDone {
        get {
            return isDoneImp;
        }
    }

    public override bool keepWaiting {
        get {
            return !isDoneImp && !isErrorImp;
        }
    }

    public override float progress {
        get {
            if (state == State.Download) {
                return (float)currentSize / totalSize;
            } else {
                return total > 0 ? ((float)current / total) : 0;
            }            
        }
    }

    public override string textProgress {
        get {
            if (state == State.Download) {
                string sizeText = string.Empty;
                if (totalSize > 1024 * 1024) {                    
                    float totalSizeMb = totalSize / 1024.0f / 1024.0f;
                    float curSizeMb = currentSize / 1024.0f / 1024.0f;
                    sizeText = curSizeMb.ToString("f1") + "mb/" + totalSizeMb.ToString("f1") + "mb";
                } else {
                    float totalSizeKb = totalSize / 1024.0f;
                    float curSizeKb = currentSize / 1024.0f;
                    sizeText = curSizeKb.ToString("f1") + "kb/" + totalSizeKb.ToString("f1") + "kb";
                }
                return sizeText;
            } else {
                if (total > 0) {
                    return current + "/" + total;
                } else {
                    return string.Empty;
                }
            }
        }
    }

    private string _messageImp;

    public string messageImp {
        set {
            _messageImp = "[" + state.ToString() + "] " + value;
            CibaLog.Debug2(_messageImp, null);
        }
    }

    public override string messsage {
        get {
            return _messageImp;
        }
    }
    
}
