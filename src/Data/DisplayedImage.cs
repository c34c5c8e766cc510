/*
 * Holds one loaded image together with its file name, numeric id, title and original width and
 * height. The constructor sets every field, and the class only exposes read-only properties, so an
 * instance does not change once it is built.
 */
using System.Drawing;

namespace TordaRa.Data {
  internal class DisplayedImage {
    /// <summary>
    /// Stores the given Image object as it is passed in, along with the size values the caller
    /// supplies.
    /// </summary>
    internal DisplayedImage(string fileName, long id, Image imageData, string imageTitle,
      int originalImageWidth, int originalImageHeight) {
      this.fileName = fileName;
      this.id = id;
      this.imageData = imageData;
      this.imageTitle = imageTitle;
      this.originalImageWidth = originalImageWidth;
      this.originalImageHeight= originalImageHeight;
    }

    internal string FileName {
      get { return fileName; } }

    internal long Id {
      get { return id; } }

    internal Image ImageData {
      get { return imageData; } }

    internal string ImageTitle {
      get { return imageTitle; } }

    internal int OriginalImageWidth {
      get { return originalImageWidth; } }

    internal int OriginalImageHeight {
      get { return originalImageHeight; } }

    private string fileName;
    private long id;
    private Image imageData;
    private string imageTitle;
    private int originalImageWidth;
    private int originalImageHeight;
  }
}
