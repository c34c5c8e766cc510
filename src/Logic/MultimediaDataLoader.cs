using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.IO;
using System.Media;

using TordaRa.Data;
using AudioDecoder;

namespace TordaRa.Logic
{
    /// <summary>
    /// Represents a multimedia memory stream.
    /// </summary>
    struct MultimediaStreamStruct
    {
        /// <summary>
        /// Sets or retrieves multimedia memory stream.
        /// </summary>
        internal MemoryStream MultimediaStream
        {
            // The stream reference is shared by every copy of this struct, so closing it through
            // one copy closes it for the entry kept in loadedMultimediaStreams too.
            get { return multimediaStream; }
            set { multimediaStream = value; }
        }

        /// <summary>
        /// Sets or retrieves multimedia name.
        /// </summary>
        internal string MultimediaName
        {
            get { return multimediaName; }
            set { multimediaName = value; }
        }

        private MemoryStream multimediaStream;
        private string multimediaName;
    }

    /// <summary>
    /// Loads keyword multimedias in order to display them.
    /// </summary>
    class MultimediaDataLoader
    {
        /// <summary>
        /// Initializes the multimedia data loader.
        /// </summary>
        internal MultimediaDataLoader()
        {
        }

        /// <summary>
        /// Retrieves images tool windows.
        /// </summary>
        internal ArrayList ImagesToolWindows
        {
            get { return imagesToolWindows; }
        }

        /// <summary>
        /// Sets or retrieves a boolean value indicating if image is already activating, in order to avoid infinite recursive call of
        /// dialog form closing event.
        /// </summary>
        internal bool ImageAlreadyLoadedActivating
        {
            get { return imageAlreadyLoadedActivating; }
            set { imageAlreadyLoadedActivating = value; }
        }

        /// <summary>
        /// Retrieves the list containing all file names of displayed images.
        /// </summary>
        internal ArrayList ImagesFileNamesList
        {
            get { return imagesFileNamesList; }
        }

        /// <summary>
        /// Retrieves the list containing all loaded images, in order to retrieve them from memory very quickly the next time
        /// an user wants to retrieve the same image.
        /// </summary>
        internal ArrayList LoadedImagesList
        {
            get { return loadedImagesList; }
        }

        /// <summary>
        /// Retrieves the list containing all loaded multimedia memory streams.
        /// </summary>
        internal ArrayList LoadedImagesStreams
        {
            // Entries are boxed MultimediaStreamStruct values added by LoadMultimediaToMemory.
            get { return loadedMultimediaStreams; }
        }

        /// <summary>
        /// Retrieves the list containing all file names of displayed audios.
        /// </summary>
        internal ArrayList AudiosFileNamesList
        {
            get { return audiosFileNamesList; }
        }

        /// <summary>
        /// Retrieves the list containing all file names of displayed videos.
        /// </summary>
        internal ArrayList VideosFileNamesList
        {
            get { return videosFileNamesList; }
        }

        /// <summary>
        /// Retrieves the list containing all loaded videos.
        /// </summary>
        internal ArrayList LoadedVideosList
        {
            get { return loadedVideosList; }
        }

        /// <summary>
        /// Retrieves or sets the last played multimedia file type.
        /// </summary>
        internal string LastPlayedType
        {
            get { return lastPlayedType; }
            set { lastPlayedType = value; }
        }

        private ArrayList imagesToolWindows = new ArrayList();
        private ArrayList imagesFileNamesList = new ArrayList();
        private ArrayList loadedImagesList = new ArrayList();
        private ArrayList loadedMultimediaStreams = new ArrayList();
        private ArrayList audiosFileNamesList = new ArrayList();
        private ArrayList videosFileNamesList = new ArrayList();
        private ArrayList loadedVideosList = new ArrayList();
        
        /// <summary>
        /// Set by each CreateAndLoadMultimediaFile call and read by CreateTemporaryFile and
        /// LoadMultimediaToMemory, so the search must always run before either helper.
        /// </summary>
        private Keyword foundMultimediaKeyword;

        private static char TextImageRecognitionChar = 't';
        private bool imageAlreadyLoadedActivating = false;
        /// <summary>
        /// Length of the stream most recently added by LoadMultimediaToMemory; LoadImage uses it
        /// with the name to pick that stream. It keeps its old value when a load adds nothing.
        /// </summary>
        private long lastId = 0;
        private string lastPlayedType = "";

        /// <summary>
        /// Kept in a field so StopAudio can reach the player created by the last PlayAudio call.
        /// </summary>
        private SoundPlayer soundPlayer = null;

        /// <summary>
        /// Creates specified multimedia(image, audio, video) file and loads it to memory.
        /// </summary>
        /// <param name="multimediaFile">Multimedia file to load.</param>
        /// <param name="type">Multimedia file type, and also file extension.</param>
        /// <param name="sourceFile">Bank file, containing multimedia to load.</param>
        /// <returns>Returns title of the loaded multimedia file.</returns>
        internal string CreateAndLoadMultimediaFile(string multimediaFile, string type, string sourceFile)
        {
            FileInfo fileInfo = new FileInfo(sourceFile);
            // Everything from the first dot of the file name is dropped: "C:\Books\EnDe.mbk" gives
            // "EnDe", and "En.De.mbk" gives "En".
            sourceFile = fileInfo.Name.Split('.')[0];

            #region For pronunciations

            // Type "VID" is a pronunciation; its data comes from the .mbp bank in the
            // pronunciation folder and is written to a temporary file.
            if (type == "VID")
            {
                MbeApp.settings.LoadPronunciationPath(sourceFile);
                sourceFile = MbeApp.settings.PronunciationDir + Path.DirectorySeparatorChar + sourceFile + MbeSettings.MbpFileExtension;

                fileInfo = new FileInfo(sourceFile);
                if (fileInfo.Exists)
                {
                    // The search result must be stored before CreateTemporaryFile runs, because
                    // that method reads it; the title is returned only when the entry was found.
                    foundMultimediaKeyword = MbeApp.appSearcher.MultimediaIndexSearch(sourceFile, multimediaFile);
                    CreateTemporaryFile(sourceFile, multimediaFile);
                    if (foundMultimediaKeyword != null)
                    {
                        return foundMultimediaKeyword.Title;
                    }
                }
                // Null when the bank file is missing or holds no such entry.
                return null;
            }

            #endregion

            #region For images

            else if (type == "I")
            {
                Book multimediaBook = null;
                foreach (Book availableBook in MbeApp.bookcase.ActiveBooks)
                {
                    // Index 1 is the part after the first backslash or dot, so "Books\EnDe.mbk"
                    // gives "EnDe".
                    if (availableBook.FileName.Split(Path.DirectorySeparatorChar, '.')[1] == sourceFile)
                    {
                        multimediaBook = availableBook;
                        break;
                    }
                }
                // Fall back to books that are available but not active, matched by Name instead of
                // by file name.
                if (multimediaBook == null)
                {
                    foreach (Book availableBook in MbeApp.bookcase.AvailableBooks)
                    {
                        if (availableBook.Name == sourceFile)
                        {
                            multimediaBook = availableBook;
                            break;
                        }
                    }
                }
                if (multimediaBook != null)
                {
                    Book oppositeBook;
                    // For a book whose file name part starts with "Cs", images come from the bank
                    // of the book opposite the current keyword's book; if there is no opposite
                    // book the original name is kept.
                    if (string.Compare(multimediaBook.FileName.Split(Path.DirectorySeparatorChar, '.')[1], 0, "Cs", 0, 2) == 0)
                    {
                        oppositeBook = MbeApp.bookcase.FindOppositeBook(MbeApp.appSearcher.CurrentKeyword.KeywordBook);
                        if (oppositeBook != null)
                        {
                            sourceFile = oppositeBook.FileName.Split(Path.DirectorySeparatorChar, '.')[1];
                        }
                    }
                    MbeApp.settings.LoadImagesPath(sourceFile);
                    sourceFile = MbeApp.settings.ImagesDir + Path.DirectorySeparatorChar + sourceFile + MbeSettings.MbiFileExtension;

                    fileInfo = new FileInfo(sourceFile);
                    if (fileInfo.Exists)
                    {
                        foundMultimediaKeyword = MbeApp.appSearcher.MultimediaIndexSearch(sourceFile, multimediaFile);
                        // Images go to memory rather than to a temporary file; LoadImage later
                        // finds the stream by name and length.
                        LoadMultimediaToMemory(sourceFile, multimediaFile);
                        if (foundMultimediaKeyword != null)
                        {
                            return foundMultimediaKeyword.Title;
                        }
                    }
                }
                return null;
            }

            #endregion

            #region For audios

            else if (type == "A")
            {
                // Audios follow the pronunciation pattern, reading the .mba bank and writing a
                // temporary file.
                MbeApp.settings.LoadAudiosPath(sourceFile);
                sourceFile = MbeApp.settings.AudiosDir + Path.DirectorySeparatorChar + sourceFile + MbeSettings.MbaFileExtension;

                fileInfo = new FileInfo(sourceFile);
                if (fileInfo.Exists)
                {
                    foundMultimediaKeyword = MbeApp.appSearcher.MultimediaIndexSearch(sourceFile, multimediaFile);
                    CreateTemporaryFile(sourceFile, multimediaFile);
                    if (foundMultimediaKeyword != null)
                    {
                        return foundMultimediaKeyword.Title;
                    }
                }
                return null;
            }

            #endregion

            #region For videos

            else if (type == "C")
            {
                // Videos read the .mbv bank and are also written to a temporary file.
                MbeApp.settings.LoadVideosPath(sourceFile);
                sourceFile = MbeApp.settings.VideosDir + Path.DirectorySeparatorChar + sourceFile + MbeSettings.MbvFileExtension;

                fileInfo = new FileInfo(sourceFile);
                if (fileInfo.Exists)
                {
                    foundMultimediaKeyword = MbeApp.appSearcher.MultimediaIndexSearch(sourceFile, multimediaFile);
                    CreateTemporaryFile(sourceFile, multimediaFile);
                    if (foundMultimediaKeyword != null)
                    {
                        return foundMultimediaKeyword.Title;
                    }
                }
                return null;
            }

            #endregion

            #region Other multimedia

            else
            {
                // Any other type code returns null and leaves files and the last search result
                // untouched.
                return null;
            }

            #endregion

        }

        /// <summary>
        /// Creates temporary file on hard disk.
        /// </summary>
        /// <param name="sourceFile">Multimedia bank file.</param>
        /// <param name="multimediaFile">Multimedia file to store on hard disk.</param>
        private void CreateTemporaryFile(string sourceFile, string multimediaFile)
        {
            // Data is copied in 256-byte chunks, then one shorter tail; with DataLen 600 that is
            // two full chunks and an 88-byte tail.
            int byteArraySize = 256;
            byte[] dataBuffer = new byte[byteArraySize];
            DirectoryInfo directoryInfo = new DirectoryInfo(MbeSettings.TemporaryDir);
            if (!directoryInfo.Exists)
            {
                directoryInfo.Create();
            }
            // A temporary file that already exists is kept and not rewritten, and nothing is
            // written when the last search found no entry.
            FileInfo fileInfo = new FileInfo(MbeSettings.TemporaryDir + multimediaFile);
            if (!fileInfo.Exists && foundMultimediaKeyword != null)
            {
                // I/O failures here are ignored, and the caller still returns the title. Both
                // files are closed, and a partly written file is removed so that the next call
                // writes it again.
                FileStream temporaryFileStream = null;
                FileStream bankFileStream = null;
                bool copied = false;
                try
                {
                    temporaryFileStream =
                        new FileStream(MbeSettings.TemporaryDir + multimediaFile, FileMode.Create);
                    System.IO.BinaryWriter temporaryFileWriter = new System.IO.BinaryWriter(temporaryFileStream);

                    bankFileStream = new FileStream(sourceFile, FileMode.Open, FileAccess.Read);
                    System.IO.BinaryReader reader = new System.IO.BinaryReader(bankFileStream);

                    // Exactly DataLen bytes are copied, starting at DataPos in the bank file.
                    bankFileStream.Seek(foundMultimediaKeyword.DataPos, SeekOrigin.Begin);
                    while (bankFileStream.Position + byteArraySize <=
                            foundMultimediaKeyword.DataPos + foundMultimediaKeyword.DataLen)
                    {

                        dataBuffer = reader.ReadBytes(byteArraySize);
                        temporaryFileWriter.Write(dataBuffer);
                    }
                    if (bankFileStream.Position < foundMultimediaKeyword.DataPos + foundMultimediaKeyword.DataLen)
                    {
                        // The remainder is below 256 bytes here, so the cast to int cannot
                        // overflow.
                        dataBuffer = reader.ReadBytes((int)(foundMultimediaKeyword.DataPos + foundMultimediaKeyword.DataLen - bankFileStream.Position));
                        temporaryFileWriter.Write(dataBuffer);
                    }
                    reader.Close();
                    bankFileStream.Close();
                    temporaryFileWriter.Close();
                    temporaryFileStream.Close();
                    copied = true;
                }
                catch (IOException)
                { }
                catch (System.ApplicationException)
                { }
                finally
                {
                    if (bankFileStream != null)
                    {
                        bankFileStream.Close();
                    }
                    if (temporaryFileStream != null)
                    {
                        temporaryFileStream.Close();
                    }
                    if (!copied)
                    {
                        fileInfo.Delete();
                    }
                }
            }
        }

        /// <summary>
        /// Loads multimedia file to memory.
        /// </summary>
        /// <param name="sourceFile">Multimedia bank file.</param>
        /// <param name="multimediaFileName">Multimedia file name.</param>
        private void LoadMultimediaToMemory(string sourceFile, string multimediaFileName)
        {
            // Without a found entry nothing is loaded, and lastId keeps its previous value.
            if (foundMultimediaKeyword == null)
            {
                return;
            }
            int byteArraySize = 256;
            byte[] dataBuffer = new byte[byteArraySize];
            MemoryStream multimediaMemoryStream = new MemoryStream();
            FileStream bankFileStream = null;
            // On any caught failure the image is dropped silently and no entry is added; the bank
            // file is closed in every case.
            try
            {

                bankFileStream = new FileStream(sourceFile, FileMode.Open, FileAccess.Read);
                System.IO.BinaryReader reader = new System.IO.BinaryReader(bankFileStream);

                bankFileStream.Seek(foundMultimediaKeyword.DataPos, SeekOrigin.Begin);
                while (bankFileStream.Position + byteArraySize <=
                        foundMultimediaKeyword.DataPos + foundMultimediaKeyword.DataLen)
                {

                    dataBuffer = reader.ReadBytes(byteArraySize);
                    multimediaMemoryStream.Write(dataBuffer, 0, byteArraySize);
                }
                if (bankFileStream.Position < foundMultimediaKeyword.DataPos + foundMultimediaKeyword.DataLen)
                {
                    int lastByteArraySize = (int)(foundMultimediaKeyword.DataPos + foundMultimediaKeyword.DataLen - bankFileStream.Position);
                    dataBuffer = reader.ReadBytes(lastByteArraySize);
                    multimediaMemoryStream.Write(dataBuffer, 0, lastByteArraySize);
                }
                reader.Close();
                bankFileStream.Close();
                MultimediaStreamStruct multimediaStreamStruct = new MultimediaStreamStruct();
                multimediaStreamStruct.MultimediaStream = multimediaMemoryStream;
                multimediaStreamStruct.MultimediaName = multimediaFileName;
                // Every call adds a new entry, even for a name already in the list.
                loadedMultimediaStreams.Add(multimediaStreamStruct);
                // The stream length serves as the id that LoadImage matches on.
                lastId = multimediaMemoryStream.Length;
            }
            catch (ArgumentException)
            { }
            catch (NotSupportedException)
            { }
            catch (FileNotFoundException)
            { }
            catch (IOException)
            { }
            catch (System.Security.SecurityException)
            { }
            catch (UnauthorizedAccessException)
            { }
            catch (System.ApplicationException)
            { }
            finally
            {
                if (bankFileStream != null)
                {
                    bankFileStream.Close();
                }
            }
        }

        /// <summary>
        /// Plays the specified audio file.
        /// </summary>
        /// <param name="fileName">Audio file name.</param>
        internal void PlayAudio(string fileName)
        {
            // Plays a file already extracted to the temporary folder; nothing happens if the file
            // is absent.
            FileInfo fileInfo = new FileInfo(MbeSettings.TemporaryDir + fileName);
            if (fileInfo.Exists)
            {
                // Any decoding or playback error is ignored.
                try
                {
                    //Initialize a new wave-decoder
                    Mp3Stream mp3Stream = new Mp3Stream(fileInfo.FullName);
                    // SoundPlayer plays only WAV data, so the MP3 is decoded and wrapped as a WAV
                    // image in memory.
                    MemoryStream fileStream = new MemoryStream(PcmToWaveConverter.GetWave(mp3Stream));
                    soundPlayer = new SoundPlayer(fileStream);
                    // PlaySync blocks the calling thread until playback ends.
                    soundPlayer.PlaySync();
                }
                catch (Exception)
                { }
            }
        }

        /// <summary>
        /// If audio file is playing, stops it.
        /// </summary>
        internal void StopAudio()
        {
            // Null until PlayAudio has created a player.
            if (soundPlayer != null)
            {
                // Stop waveoutput-playing
                soundPlayer.Stop();
            }
        }

        /// <summary>
        /// Sounds(in case if there's some) keyword pronunciation files.
        /// </summary>
        internal static void PronunciationsPlay()
        {
            if (MbeApp.settings.PlayPronunciationAutomatically)
            {
                foreach (string mediaFile in MbeApp.appHtmlParser.Pronunciations)
                {
                    AppHtmlParser.PronunciationPlay(mediaFile);
                    // Each pronunciation is followed by 100 ms, or by 200 ms when there are
                    // several; three entries add 600 ms of pauses.
                    System.Threading.Thread.Sleep(100);
                    if (MbeApp.appHtmlParser.Pronunciations.Count > 1)
                    {
                        System.Threading.Thread.Sleep(100);
                    }
                }
            }
        }

        /// <summary>
        /// Clears the temporary files, where are loaded previously displayed multimedia.
        /// </summary>
        internal void ClearTemporaryData()
        {
            DirectoryInfo directoryInfo = new DirectoryInfo(MbeSettings.TemporaryDir);
            if (directoryInfo.Exists)
            {
                // Only files directly in the folder are deleted and subfolders stay; a file that
                // cannot be deleted, for example while still in use, is skipped.
                FileInfo[] temporaryFilesList = directoryInfo.GetFiles();
                foreach (FileInfo temporaryFileInfo in temporaryFilesList)
                {
                    try
                    {
                        temporaryFileInfo.Delete();
                    }
                    catch (System.Security.SecurityException)
                    { }
                    catch (IOException)
                    { }
                    catch (UnauthorizedAccessException)
                    { }
                }
            }
        }

        /// <summary>
        /// Loads all displayed multimedia images in to memory.
        /// </summary>
        internal void LoadAllImagesInList()
        {
            loadedImagesList.Clear();
            foreach (string fileName in imagesFileNamesList)
            {
                // This call must come first: it adds the stream and sets lastId, which LoadImage
                // uses on the next line.
                string title = CreateAndLoadMultimediaFile(fileName, "I", MbeApp.appSearcher.CurrentKeyword.KeywordBook.FileName);
                // One entry per file name, null when no image was loaded, so indexes line up with
                // imagesFileNamesList; images are cut to at most 100 by 100 pixels.
                loadedImagesList.Add(LoadImage(fileName, lastId, title, MbeSettings.MaxImageWidth, MbeSettings.MaxImageHeight, true));
            }
        }

        /// <summary>
        /// Loads all displayed multimedia videos in to memory.
        /// </summary>
        internal void LoadAllVideosInList()
        {
            loadedVideosList.Clear();
            foreach (string fileName in videosFileNamesList)
            {
                // One video entry is added per file name, even when the title is null.
                string title = CreateAndLoadMultimediaFile(fileName, "C", MbeApp.appSearcher.CurrentKeyword.KeywordBook.FileName);
                DisplayedVideo displayedVideo = new DisplayedVideo(fileName, title);
                loadedVideosList.Add(displayedVideo);
            }
        }

        /// <summary>
        /// Creates and fills displayed image object with parameters.
        /// </summary>
        /// <param name="fileName">Image file name, containing image.</param>
        /// <param name="id">Image id member.</param>
        /// <param name="title">Image title.</param>
        /// <param name="maxWidth">Maximum image width.</param>
        /// <param name="maxHeight">Maximum image height.</param>
        /// <param name="resizeToMaxProportions">A boolean value indicating if image have to be resized to maximum proportions.</param>
        /// <returns>Returns newly created displayed image object.</returns>
        internal DisplayedImage LoadImage(string fileName, long id, string title,
                                          int maxWidth, int maxHeight, bool resizeToMaxProportions)
        {
            try
            {
                Image thisImage = null;
                MemoryStream multimediaStream = null;
                foreach (MultimediaStreamStruct multimedia in loadedMultimediaStreams)
                {
                    // CanRead skips closed streams, and both name and length must match, so a
                    // stream of the same name but another length is not used.
                    if (multimedia.MultimediaStream.CanRead && multimedia.MultimediaName == fileName &&
                        multimedia.MultimediaStream.Length == id)
                    {
                        multimediaStream = multimedia.MultimediaStream;
                        break;
                    }
                }
                if (multimediaStream != null)
                {
                    // The image is read from the start of the stream, which its writing left at
                    // the end.
                    multimediaStream.Position = 0;
                    thisImage = Image.FromStream(multimediaStream);
                }
                if (thisImage != null)
                {
                    // The original size is kept before any resizing and passed on to
                    // DisplayedImage.
                    int startWidth = thisImage.Width;
                    int startHeight = thisImage.Height;
                    if (resizeToMaxProportions)
                    {
                        thisImage = ResizeToMaxWidth(thisImage, maxWidth, maxHeight);
                    }
                    DisplayedImage displayedImage = new DisplayedImage(fileName, multimediaStream.Length,
                                                                       thisImage, title, startWidth, startHeight);
                    return displayedImage;
                }
                return null;
            }
            catch (System.ApplicationException)
            {
                return null;
            }
        }

        /// <summary>
        /// Fits the image into destWidth by destHeight, keeping its aspect ratio: the side with the
        /// smaller ratio is fitted. 400 by 200 into 100 by 100 becomes 100 by 50, 200 by 400 into
        /// 100 by 100 becomes 50 by 100, and enlarging 100 by 150 into 300 by 200 yields 133 by
        /// 200.
        /// </summary>
        internal static Image ResizeImageAccordingDemand(Image imgPhoto, int destWidth, int destHeight)
        {
            double ratioWidth = (double)destWidth / imgPhoto.Width;
            double ratioHeight = (double)destHeight / imgPhoto.Height;
            if (ratioWidth <= ratioHeight)
            {
                destHeight = (int)(((double)destWidth / imgPhoto.Width) * imgPhoto.Height);
            }
            else
            {
                destWidth = (int)(((double)destHeight / imgPhoto.Height) * imgPhoto.Width);
            }

            return RasterizeImage(imgPhoto, imgPhoto.Width, imgPhoto.Height, destWidth, destHeight);
        }

        private static Image RasterizeImage(Image imgPhoto, int sourceWidth, int sourceHeight, int destWidth, int destHeight)
        {
            // A zero or negative size returns the source image itself, not a copy.
            if (destWidth > 0 && destHeight > 0)
            {

                int sw = 0;
                int sh = 0;
                int dw = 0;
                int dh = 0;

                //Create a new bitmap which will hold the previous resized bitmap
                Bitmap bmPhoto = new Bitmap(destWidth, destHeight, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
                // Format24bppRgb has no alpha channel, so transparent source pixels end up over
                // the bitmap's initial black; copying the resolution keeps the source DPI.
                bmPhoto.SetResolution(imgPhoto.HorizontalResolution, imgPhoto.VerticalResolution);

                //Create a new graph object
                Graphics grPhoto = Graphics.FromImage(bmPhoto);
                grPhoto.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

                // The destination overhangs by one pixel on every side so the semi-transparent
                // edge that bicubic filtering produces falls outside the bitmap.
                grPhoto.DrawImage(imgPhoto,
                    new Rectangle(dw - 1, dh - 1, destWidth + 2, destHeight + 2),
                    new Rectangle(sw, sh, sourceWidth, sourceHeight),
                    GraphicsUnit.Pixel);

                grPhoto.Dispose();
                return bmPhoto;
            }
            else
            {
                return imgPhoto;
            }
        }

        /// <summary>
        /// Resizes the image according to displayed sizes.
        /// </summary>
        /// <param name="imgPhoto">Image to rasterize.</param>
        /// <param name="fileName">File name, containing multimedia, where specified image is contained.</param>
        /// <param name="maxWidth">Maximum image width.</param>
        /// <param name="maxHeight">Maximum image height.</param>
        /// <param name="isOneToOne">A boolean value indicating if image have to be resized on one-to-one scale.</param>
        /// <returns>Returns created image.</returns>
        internal static Image InitialSize(Image imgPhoto, string fileName, int maxWidth, int maxHeight, ref bool isOneToOne)
        {
            //Image form symbol
            FileInfo fileInfo = new FileInfo(fileName);
            string lowerCaseName = fileInfo.Name.ToLower();
            if (lowerCaseName[0] != TextImageRecognitionChar) //t
            {
                imgPhoto = ResizeToInitialWidth(imgPhoto, maxWidth, maxHeight);
            }
            else
            {
                isOneToOne = true;
            }
            return imgPhoto;
        }

        /// <summary>
        /// Scales image according to screen resulution.
        /// </summary>
        /// <param name="imgPhoto">Image to scale.</param>
        /// <param name="MaxWidth">Maximum screen width.</param>
        /// <param name="MaxHeight">Maximum screen height.</param>
        /// <returns>Returns scaled image.</returns>
        private static Image ResizeToInitialWidth(Image imgPhoto, int MaxWidth,
                                                    int MaxHeight)
        {
            int sourceWidth = imgPhoto.Width;
            int sourceHeight = imgPhoto.Height;

            // This always rescales, enlarging too: fit to MaxWidth first, then to MaxHeight if
            // still too tall. 400 by 300 into 200 by 200 gives 200 by 150; 300 by 600 gives 100 by
            // 200.
            int destWidth = MaxWidth;
            int destHeight = (int)(((double)MaxWidth / sourceWidth) * sourceHeight);

            if (destHeight > MaxHeight)
            {
                destHeight = MaxHeight;
                destWidth = (int)(((double)MaxHeight / sourceHeight) * sourceWidth);
            }

            int sourceX = 0;
            int sourceY = 0;
            int destX = 0;
            int destY = 0;

            //Create a new bitmap which will hold the previous resized bitmap
            Bitmap bmPhoto = new Bitmap(destWidth, destHeight, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            bmPhoto.SetResolution(imgPhoto.HorizontalResolution, imgPhoto.VerticalResolution);

            //Create a new graph object
            Graphics grPhoto = Graphics.FromImage(bmPhoto);
            grPhoto.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

            grPhoto.DrawImage(imgPhoto,
                new Rectangle(destX - 1, destY - 1, destWidth + 2, destHeight + 2),
                new Rectangle(sourceX, sourceY, sourceWidth, sourceHeight),
                GraphicsUnit.Pixel);

            grPhoto.Dispose();
            return bmPhoto;
        }

        /// <summary>
        /// Resizes image to maximum size according to certian screen maximum height and width.
        /// </summary>
        /// <param name="imgPhoto">Image to resize.</param>
        /// <param name="MaxWidth">Maximum screen width.</param>
        /// <param name="MaxHeight">Maximum screen height.</param>
        /// <returns>Returns resized(or not, if it's not necessary) images.</returns>
        internal static Image ResizeToMaxWidth(Image imgPhoto, int MaxWidth,
                                                     int MaxHeight)
        {

            // Only shrinks; an image within both limits is returned as the same instance, not a
            // copy.
            if (imgPhoto.Width > MaxWidth || imgPhoto.Height > MaxHeight)
            {
                int sourceWidth = imgPhoto.Width;
                int sourceHeight = imgPhoto.Height;
                int destWidth = sourceWidth;
                int destHeight = sourceHeight;

                int sourceX = 0;
                int sourceY = 0;

                int destX = 0;
                int destY = 0;


                // Width is fitted first, then height if still too tall: 400 by 100 with limits 100
                // by 100 becomes 100 by 25.
                if (destWidth > MaxWidth)
                {
                    destWidth = MaxWidth;
                    destHeight = (int)(((double)MaxWidth / sourceWidth) * sourceHeight);
                }
                if (destHeight > MaxHeight)
                {
                    destHeight = MaxHeight;
                    destWidth = (int)(((double)MaxHeight / sourceHeight) * sourceWidth);
                }

                //Create a new bitmap which will hold the previous resized bitmap
                Bitmap bmPhoto = new Bitmap(destWidth, destHeight, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
                bmPhoto.SetResolution(imgPhoto.HorizontalResolution, imgPhoto.VerticalResolution);

                //Create a new graph object
                Graphics grPhoto = Graphics.FromImage(bmPhoto);
                grPhoto.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

                // Here the rectangle overhangs only the left and top edges by one pixel.
                grPhoto.DrawImage(imgPhoto,
                    new Rectangle(destX - 1, destY - 1, destWidth + 1, destHeight + 1),
                    new Rectangle(sourceX, sourceY, sourceWidth, sourceHeight),
                    GraphicsUnit.Pixel);

                grPhoto.Dispose();
                return bmPhoto;
            }
            else
            {
                return imgPhoto;
            }
        }
    }
}
