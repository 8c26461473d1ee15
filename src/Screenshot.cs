/*
 * Renders a camera into one of two fixed-size shared RenderTextures, copies the pixels into a new
 * Texture2D, and optionally writes it as a PNG. File names are built from the current date and a
 * per-size counter. ScreenshotToImage2D does the capture for every public method. The Empty
 * methods pass the save folders to MyFileSystem.DeleteFile.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using DALMEVIA.Files;
using DALMEVIA.BelnelioTool;

public class	Screenshot
{
    /// <summary>
    /// 图片保存路径
    /// </summary>
    private static string thumbnailPath = MYSTRING.路径.THUMBNAIL_PATH;
    /// <summary>
    /// The thumbnail and the full image each have their own folder, RenderTexture, Rect and
    /// counter, so the two sizes never share state.
    /// </summary>
    private static string imagePath = MYSTRING.路径.IMAGE_PATH3;
    /// <summary>
    /// 截图缩略图大小
    /// </summary>
    private static Vector2 thumbnailSize = new Vector2(168, 106);//16:10
    /// <summary>
    /// 截图图片大小
    /// </summary>
    private static Vector2 imageSize = new Vector2(1920, 1200);//16:10
    public static Vector2 ThumbnailSize { [MethodImpl(MethodImplOptions.NoInlining)] get { return thumbnailSize; } }
    public static Vector2 ImageSize { [MethodImpl(MethodImplOptions.NoInlining)] get { return imageSize; } }
    /// <summary>
    /// 截图RenderTexture
    /// </summary>
    private static RenderTexture thumbnailRender = new RenderTexture((int)thumbnailSize.x, (int)thumbnailSize.y, 24);
    /// <summary>
    /// Created once when the class is first used and reused by every capture, with a 24-bit depth
    /// buffer so 3D scenes render with depth testing.
    /// </summary>
    private static RenderTexture imageRender = new RenderTexture((int)imageSize.x, (int)imageSize.y, 24);
    /// <summary>
    /// 截图Rect
    /// </summary>
    private static Rect thumbnailRect = new Rect(0, 0, thumbnailSize.x, thumbnailSize.y);
    /// <summary>
    /// Starting at (0,0) and spanning the full RenderTexture size, so ReadPixels copies the whole
    /// render.
    /// </summary>
    private static Rect imageRect = new Rect(0, 0, imageSize.x, imageSize.y);

    /// <summary>
    /// Starts at 1, goes up by one with each saved thumbnail and is never reset.
    /// </summary>
    private static int thumbnailIndex = 1;

    private static int imageIndex = 1;

    /// <summary>
    /// 当前截图文件名
    /// </summary>
    /// <returns></returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
	private static string GetDateTime()
	{
		// DateTime.Now is read once per part. With month 3 and day 5 the result is the year
		// followed by "0305".
		return DateTime.Now.Year.ToString() +
            FormatMD(DateTime.Now.Month.ToString()) +
            FormatMD(DateTime.Now.Day.ToString());
	}
    /// <summary>
    /// 月份，日期前缀补0
    /// </summary>
    /// <param name="MD"></param>
    /// <returns></returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
	private static string FormatMD(object MD)
	{
        // Month "3" has length 1 and becomes "03"; "12" is returned unchanged.
        if (((string)MD).Length == 1)
        {
            return "0" + MD;
        }
        else
        {
            return (string)MD;
        }
	}
    /// <summary>
    /// 截图缩略图和图片并保存
    /// </summary>
    /// <param name="camera"></param>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public static void ScreenshotSaveAll(Camera camera)
    {
        // The full image is saved first and its texture destroyed at once. The thumbnail is then a
        // second, separate render of the camera.
        UnityEngine.Object.Destroy(ScreenshotImageSave(camera));
        ScreenshotThumbnailSave(camera);
    }
    /// <summary>
    /// 截图缩略图并保存
    /// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public static void ScreenshotThumbnailSave(Camera camera)
    {
        Texture2D texture2d;
        texture2d = ScreenshotToImage2D(camera, thumbnailRender, thumbnailRect);
        // The postfix ++ uses the current value and then increments it, so the first name ends in
        // "-1.png".
        texture2d.name = "缩略图" + GetDateTime()+"-"+ thumbnailIndex++ + ".png";
        MyFileSystem.WriteImage(thumbnailPath, texture2d.name, texture2d);
        UnityEngine.Object.Destroy(texture2d);
    }
    /// <summary>
    /// 截图图并保存
    /// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public static Texture2D ScreenshotImageSave(Camera camera)
    {
        Texture2D texture2d = ScreenshotToImage2D(camera, imageRender, imageRect);
        texture2d.name = "截图" + GetDateTime()+"-"+ imageIndex++ + ".png";
        MyFileSystem.WriteImage(imagePath, texture2d.name, texture2d);
        // Unlike the thumbnail path, the saved texture is returned instead of destroyed, so the
        // caller must destroy it, as ScreenshotSaveAll does.
        return texture2d;
    }
    /// <summary>
    /// 截图缩略图，不保存
    /// </summary>
    /// <param name="camera"></param>
    /// <returns></returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public static Texture2D ScreenshotThumbnail(Camera camera)
    {
        // Each call creates a new Texture2D that is not destroyed here, so the caller owns it.
        return ScreenshotToImage2D(camera, thumbnailRender, thumbnailRect);
    }
    /// <summary>
    /// 截图图片，不保存
    /// </summary>
    /// <param name="camera"></param>
    /// <returns></returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public static Texture2D ScreenshotImage(Camera camera)
    {
        return ScreenshotToImage2D(camera, imageRender, imageRect);
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
	public static void EmptyThumbnail()
    {
        MyFileSystem.DeleteFile(thumbnailPath);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
	public static void EmptyImage()
    {
        MyFileSystem.DeleteFile(imagePath);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
	public static void EmptyAll()
    {
        EmptyThumbnail();
        EmptyImage();
    }
    /// <summary>
    /// 开始截图并返回Texture2D
    /// </summary>
    /// <param name="camera">目标摄像机</param>
    /// <returns></returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
	private static Texture2D ScreenshotToImage2D(object camera, object rt, Rect rect)
    {
        // The texture matches the rect size, so ReadPixels fills it exactly.
        Texture2D image = new Texture2D((int)rect.width, (int)rect.height);
        try
        {
            ((Camera)camera).targetTexture = (RenderTexture)rt;
            ((Camera)camera).Render();
            // ReadPixels reads from the active RenderTexture, so rt must be made active after the
            // camera has rendered into it.
            RenderTexture.active = (RenderTexture)rt;
            image.ReadPixels(rect, 0, 0);
            // Apply uploads the CPU-side pixels to the GPU so the texture can be displayed.
            image.Apply();
            // Clearing both settings lets the camera render to the screen again and leaves no
            // RenderTexture active.
            RenderTexture.active = null;
            ((Camera)camera).targetTexture = null;

            return image;
        }
        catch (Exception e)
        {
            Debug.Log(e);
            // On an exception the error is only logged and null is returned.
            return null;
        }
    }
}
