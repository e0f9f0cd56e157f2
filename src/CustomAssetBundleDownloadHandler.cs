/*
 * Download handler that writes each received chunk straight to a file, created on the first chunk,
 * and closes it when content completes or on dispose.
 */
using UnityEngine;
using System.IO;
using UnityEngine.Networking;


public class CustomAssetBundleDownloadHandler : DownloadHandlerScript
{
    private string _targetFilePath;
    private Stream _fileStream;
    public CustomAssetBundleDownloadHandler(string targetFilePath) : base(new byte[4096])
    {
        _targetFilePath = targetFilePath;
    }

    protected override bool ReceiveData(byte[] data, int dataLength)
    {
        // A response with no data therefore leaves no file behind.
        if (_fileStream == null)
            _fileStream = File.Create(_targetFilePath);
        _fileStream.Write(data, 0, dataLength);
        // Returning true tells UnityWebRequest to keep receiving.
        return true;

    }
    protected override void CompleteContent()
    {
        if (_fileStream != null)
            _fileStream.Close();
    }
    public override void Dispose()
    {
        if (_fileStream != null)
            _fileStream.Close();
        base.Dispose();
    }
}
