/*
 * Reads and writes one save file, as text or as bytes, in a folder under the user's documents
 * directory. Awake works out that folder, creates it if needed and sets the availability flag.
 * Until that succeeds, the read and write methods do nothing, and reads return an empty string or
 * null. On macOS, a Documents subfolder is preferred when it exists, and a file found at the older
 * location directly under the base folder is copied over. File errors are caught and discarded.
 */
using System;
using System.IO;
using UnityEngine;

public class UserDataManager : MonoBehaviour
{
    [SerializeField] private string itsFolderName;         // 保存フォルダ名
    [SerializeField] private string itsFileName;           // 保存ファイル名
    private string itsFolderPath;                          // プラットフォーム依存のフォルダパス
    private string itsFilePath;                            // ファイルのフルパス
    /// <summary>
    /// Stays false when the folder could not be created, which turns every read and write into a
    /// no-op.
    /// </summary>
    private bool itsFileAvailFlag;                         // ファイルが使用可能状態か否か

    // 開始時の状態を調べてそれに合わせた処理を行う
    void Awake()
    {
        // 適切なフォルダを見つける
        string theUserDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);   // Win:ドキュメント Mac:ホーム
        bool theMacOsFlag =  ((Application.platform == RuntimePlatform.OSXEditor) || (Application.platform == RuntimePlatform.OSXPlayer));   // ファイル移動判別用（1.2.8 2020/04/28）
        string theSaveDirectory;       // ファイル書き込みに送るフォルダ
        if(theMacOsFlag==true)
        { 
            // 移動先を計算してディレクトリが有効か調べる
            string theCopyDirectory = Path.Combine(theUserDirectory, "Documents");
            // Falls back to the base folder when no Documents subfolder exists; that base folder
            // is also where the older-location check below looks.
            theSaveDirectory = (Directory.Exists(theCopyDirectory))?(theCopyDirectory):(theUserDirectory);      // ドキュメントフォルダが存在しなければホームフォルダに入れる
        }
        else 
        { 
            // Mac以外のプラットフォームではそのまま保存
            theSaveDirectory = theUserDirectory;
        }
        // The path is the save directory, then a fixed subfolder, then itsFolderName; the file
        // name is added later.
        itsFolderPath = Path.Combine(Path.Combine(theSaveDirectory, "fenrilix"),itsFolderName);
        if(Directory.Exists(itsFolderPath)==false)
        {
            // 保存先のディレクトリがなければ作成を試みて、作成出来なかったら機能不能状態にする
            try
            {
                Directory.CreateDirectory(itsFolderPath);
            }
            catch (Exception)
            {
                // Clearing the path marks the failure for the check below and leaves
                // itsFileAvailFlag false.
                itsFolderPath = "";
            }
        }

        if (itsFolderPath != "")
        {
            // 保存パスを作る
            itsFilePath = Path.Combine(itsFolderPath, itsFileName);
            itsFileAvailFlag = true;

            // Macで起動した時にデータの引っ越しをやる（1.2.8 2020/04/28）
            if (theMacOsFlag==true)
            { 
                // Copying only when the new file is missing keeps data already saved at the new
                // location. The old file stays in place, and a failed copy leaves the new path
                // empty until the first write.
                if(File.Exists(itsFilePath)==false)    // 既にデータがあるかチェック
                {
                    // 元ファイル有無をチェック
                    string theCopyFilePath = Path.Combine(Path.Combine(Path.Combine(theUserDirectory,"fenrilix"),itsFolderName),itsFileName);
                    if(File.Exists(theCopyFilePath)==true)
                    { 
                        // データを引っ越して以降、使い続ける
                        try
                        {
                            File.Copy(theCopyFilePath, itsFilePath);    // 引っ越し
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
        }
    }

    // stringのデータを書き込む
    public void WriteString(string theData)
    {
        if (this.itsFileAvailFlag == true)
        {
            // 外部ファイルの書き込み
            try
            {
                // Replaces the whole file on each call; a failed write is dropped with no signal.
                File.WriteAllText(this.itsFilePath, theData);
            }
            catch (Exception)
            {
            }
        }
    }

    // stringのデータを読み出す
    public string ReadString()
    {
        string theText = "";
        if (this.itsFileAvailFlag == true)
        {
            // 外部ファイルからの読み出し
            try
            {
                // A missing or unreadable file yields an empty string, just as an empty file does.
                theText = File.ReadAllText(this.itsFilePath);
            }
            catch (Exception)
            {
            }

        }
        return theText;
    }

    // byte[]のデータを書き込む
    public void WriteBytes(byte[] theData)
    {
        if (this.itsFileAvailFlag == true)
        {
            // 外部ファイルの書き込み
            try
            {
                File.WriteAllBytes(this.itsFilePath, theData);
            }
            catch (Exception)
            {
            }
        }
    }

    // byte[]のデータを読み出す
    public byte[] ReadBytes()
    {
        // Null means no data, either because the folder is unavailable or because the read failed;
        // an empty file gives an empty array instead.
        byte[] theBytes = null;
        if (this.itsFileAvailFlag == true)
        {
            // 外部ファイルからの読み出し
            try
            {
                theBytes = File.ReadAllBytes(this.itsFilePath);
            }
            catch (Exception)
            {
            }

        }
        return theBytes;
    }
}
