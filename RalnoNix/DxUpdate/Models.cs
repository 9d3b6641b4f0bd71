using System.Collections.Generic;

namespace DxUpdate
{
    /// <summary>
    /// A download request: the files named in files are fetched from remoteFile (a folder of the
    /// update server) into localFile. isCompressed "0" marks them as packages to unpack (into
    /// employ beside localFile, ReadMe beside it); any other value keeps them as downloaded.
    /// </summary>
    public class DownloadRequestModel
    {
        public string remoteFile;
        public string localFile;
        public List<string> files;
        public string isCompressed;
        public string titleName;
    }

    /// <summary>
    /// The answer of every call: code "0000" on success, else msg says why.
    /// </summary>
    public class CommonResponseModel
    {
        public string code;
        public string msg;
    }
}
