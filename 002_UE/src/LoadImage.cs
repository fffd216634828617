/*
 * Collects BMP, JPG, GIF and PNG files from a fixed folder at Start, decodes each one into a
 * texture and draws every texture as an IMGUI button on each OnGUI pass.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using JetBrains.Annotations;

//显示文件夹中的图片资源
public class LoadImage : MonoBehaviour
{
    private List<Texture2D> allTex2d =new List<Texture2D>();

    [UsedImplicitly]
    void Start ()
    {
        Load();
    }

    [UsedImplicitly]
    void OnGUI()
    {
        if (allTex2d.Count != 0) {
            for (int i = 0; i < allTex2d.Count; i++) {
                GUILayout.Button(allTex2d[i]);
            }
        }
    }

    //加载图片资源
    void Load()
    {
        List<string> loadedSprPath = new List<string>();
        //支持图片文件格式
        string exRes = "*.BMP|*.JPG|*.GIF|*.PNG";
        string[] listRes=exRes.Split('|');
        for (int i=0; i < listRes.Length; i++)
        {
            //加载文件夹中所有的图片格式
            string[] newPath = Directory.GetFiles(@"d:\" + @"\a", listRes[i]);
            //将获得的图片加入list
            for (int j = 0; j < newPath.Length; j++)
            {
                loadedSprPath.Add(newPath[j]);
            }
        }

        for (int i = 0; i < loadedSprPath.Count; i++)
        {
            // The 100 by 100 size is a placeholder; a successful LoadImage resizes the texture to
            // the decoded image.
            Texture2D tex2d = new Texture2D(100, 100);
            //LoadImage
            tex2d.LoadImage(getImageByte(loadedSprPath[i]));
            //添加Texture
            allTex2d.Add(tex2d);
        }
    }

    //获取图片字节流
    static byte[] getImageByte(string imagePath)
    {
        // The whole file is read into an array sized to the file length, then the stream is closed
        // before the bytes are returned.
        FileStream files = new FileStream(imagePath, FileMode.Open);
        byte[] imgByte = new byte[files.Length];
        files.Read(imgByte, 0, imgByte.Length);
        files.Close();
        return imgByte;
    }
}
