/*
 * Checks the media of book entries. A pronunciation is extracted from the book's media bank into
 * the temporary folder and played. Images are loaded as thumbnails from the entry's own bank or
 * from the opposite book's bank. The thumbnails window opens an illustration form that zooms and
 * rotates. LoadImages shows an entry, makes it current and loads its images, so callers must
 * restore CurrentKeyword afterwards. Field and Media reach a private control of a form and the
 * stub media files on disk.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using TordaRa.Data;
using TordaRa.Logic;
using TordaRa.Presentation;
using Xunit;

namespace TordaRa.Tests
{
    public class MultimediaTests
    {
        public MultimediaTests()
        {
            World.Ensure();
        }

        [Fact]
        public void PronunciationOfTheShownEntryIsWrittenFromTheBankAndPlayed()
        {
            // Deleted first so that the byte comparison below proves this run wrote the file.
            string temporary = MbeSettings.TemporaryDir + "dog.mp3";
            File.Delete(temporary);
            // Formatting the entry fills Pronunciations with its icon markup.
            AppDataFormater.DataToXml(Find("dog"), null, null);
            string icon = (string)MbeApp.appHtmlParser.Pronunciations[0];

            // The icon markup of the page, as a click on it or automatic playing hands it over.
            // Playing runs beside the test, so that a player that never returns fails the test.
            Thread play = new Thread(() => AppHtmlParser.PronunciationPlay(icon));
            // As a background thread it does not keep the test process alive if playing never
            // ends. Join waits at most 10 seconds.
            play.IsBackground = true;
            play.Start();
            bool played = play.Join(TimeSpan.FromSeconds(10));

            try
            {
                Assert.Equal(File.ReadAllBytes(Media("dog.mp3")), File.ReadAllBytes(temporary));
                // When the bank holds the file, its name is returned. A file the bank lacks gives
                // null and writes nothing, as the next test shows.
                Assert.Equal("dog.mp3", MbeApp.multimediaDataLoader.CreateAndLoadMultimediaFile("dog.mp3", "VID", World.EnCs01));
                Assert.True(played, "playing the pronunciation did not return");
            }
            finally
            {
                File.Delete(temporary);
            }
        }

        [Fact]
        public void PronunciationTheBankLacksGivesNothing()
        {
            Assert.Null(MbeApp.multimediaDataLoader.CreateAndLoadMultimediaFile("cat.mp3", "VID", World.EnCs01));
            Assert.False(File.Exists(MbeSettings.TemporaryDir + "cat.mp3"));
        }

        [Fact]
        public void ImagesOfTheShownEntryComeAsThumbnailsFromItsOwnOrTheOppositeBooksBank()
        {
            Keyword current = MbeApp.appSearcher.CurrentKeyword;
            try
            {
                // "pes" comes from the opposite book, yet it yields the same two images as "dog".
                foreach (string word in new string[] { "dog", "pes" })
                {
                    ArrayList images = LoadImages(word);
                    Assert.Equal(2, images.Count);
                    DisplayedImage dog1 = (DisplayedImage)images[0];
                    DisplayedImage dog2 = (DisplayedImage)images[1];
                    Assert.Equal("dog1.png", dog1.ImageTitle);
                    Assert.Equal(new Size(200, 150), new Size(dog1.OriginalImageWidth, dog1.OriginalImageHeight));
                    // A 200×150 original is halved to a 100×75 thumbnail, while the 80×60 original
                    // below keeps its size.
                    Assert.Equal(new Size(100, 75), dog1.ImageData.Size);
                    Assert.Equal("dog2.png", dog2.ImageTitle);
                    Assert.Equal(new Size(80, 60), new Size(dog2.OriginalImageWidth, dog2.OriginalImageHeight));
                    Assert.Equal(new Size(80, 60), dog2.ImageData.Size);
                }
            }
            finally
            {
                // LoadImages changed CurrentKeyword, so it is set back here.
                MbeApp.appSearcher.CurrentKeyword = current;
            }
        }

        [Fact]
        public void ThumbnailsWindowOpensAnImageThatZooms()
        {
            Keyword current = MbeApp.appSearcher.CurrentKeyword;
            ArrayList images = LoadImages("dog");
            // The window is shown with an owner form, and clicking a thumbnail adds the
            // illustration to the window's OwnedForms.
            Form owner = new Form();
            ImagesThumbnailsToolWindow window = new ImagesThumbnailsToolWindow(images);
            try
            {
                owner.Show();
                window.Show(owner);
                // One PictureBox and one Button are made for each image, and each button's text is
                // the image title.
                PictureBox[] thumbnails = window.Controls.OfType<PictureBox>().ToArray();
                Assert.Equal(2, thumbnails.Length);
                Assert.Equal(new string[] { "dog1.png", "dog2.png" }, window.Controls.OfType<Button>().Select(b => b.Text).ToArray());
                // The window title begins with the headword capitalized ("dog" gives "Dog - ").
                Assert.StartsWith("Dog - ", window.Text);

                // OnClick is protected, so reflection raises a click on the first thumbnail
                // without a mouse.
                typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(thumbnails[0], new object[] { EventArgs.Empty });
                IllustrationFrm illustration = (IllustrationFrm)Assert.Single(window.OwnedForms);
                Assert.Equal("dog1.png", illustration.Text);
                Assert.True(illustration.Visible);

                Size frame = illustration.ClientSize;
                // A picture opens fitted into the default maximum; a text image (its name starts
                // with 't') opens 1:1.
                Size picture = Field<PictureBox>(illustration, "pictureBox").Image.Size;
                // 200×150 fitted into the 599×449 default: 599/200 = 2.995, and 150 × 2.995 =
                // 449.25, which gives 449.
                Assert.Equal(new Size(599, 449), picture);
                bool oneToOne = false;
                Image text = ((DisplayedImage)images[0]).ImageData;
                // Assert.Same shows that a name starting with 't' gets the same image object back,
                // unscaled, and that oneToOne is set.
                Assert.Same(text, MultimediaDataLoader.InitialSize(text, "text.png", 599, 449, ref oneToOne));
                Assert.True(oneToOne);
                // A tall image is fitted by its height.
                Bitmap tall = new Bitmap(200, 400);
                tall.SetResolution(96, 96);
                // 200×400 into 100×100 is limited by height: 100/400 = 0.25, which gives 50×100.
                Assert.Equal(new Size(50, 100), MultimediaDataLoader.ResizeImageAccordingDemand(tall, 100, 100).Size);
                Field<ToolStripButton>(illustration, "zoomInToolStripBtn").PerformClick();
                // Zooming in enlarges both the form's client area and the shown image.
                Assert.True(illustration.ClientSize.Width > frame.Width && illustration.ClientSize.Height > frame.Height);
                Size zoomed = Field<PictureBox>(illustration, "pictureBox").Image.Size;
                Assert.True(zoomed.Width > picture.Width && zoomed.Height > picture.Height);

                Bitmap shown = new Bitmap(Field<PictureBox>(illustration, "pictureBox").Image);
                Field<ToolStripButton>(illustration, "rotateToolStripBtn").PerformClick();
                Bitmap rotated = new Bitmap(Field<PictureBox>(illustration, "pictureBox").Image);
                // A 180° turn maps pixel (x, y) to (w-1-x, h-1-y), so (3, 3) lands on (w-4, h-4).
                Assert.Equal(shown.GetPixel(3, 3), rotated.GetPixel(rotated.Width - 4, rotated.Height - 4));
            }
            finally
            {
                window.Close();
                window.Dispose();
                owner.Dispose();
                MbeApp.appSearcher.CurrentKeyword = current;
            }
            // An image that is not in memory opens empty.
            using (IllustrationFrm empty = new IllustrationFrm(new DisplayedImage("dog1.png", 0, null, "dog1.png", 0, 0)))
            {
                Assert.Null(Field<PictureBox>(empty, "pictureBox").Image);
            }
        }

        private static Keyword Find(string word)
        {
            return (Keyword)MbeApp.appSearcher.Search(word, null).primaries[0];
        }

        /// <summary>
        /// Shows the entry of the word and loads its images, as the images icon does.
        /// </summary>
        private static ArrayList LoadImages(string word)
        {
            Keyword keyword = Find(word);
            AppDataFormater.DataToXml(keyword, null, null);
            MbeApp.appSearcher.CurrentKeyword = keyword;
            MbeApp.multimediaDataLoader.LoadAllImagesInList();
            return new ArrayList(MbeApp.multimediaDataLoader.LoadedImagesList);
        }

        /// <summary>
        /// Reads a non-public instance field of IllustrationFrm by name. A wrong name makes
        /// GetField return null, and the call then throws NullReferenceException.
        /// </summary>
        private static T Field<T>(IllustrationFrm form, string field)
        {
            return (T)typeof(IllustrationFrm).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        /// <summary>
        /// Walks up from the test binaries folder until stubs/books/media exists. If the folder is
        /// never found, GetDirectoryName reaches null at the root and Path.Combine throws.
        /// </summary>
        private static string Media(string file)
        {
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(folder, "stubs", "books", "media")))
            {
                folder = Path.GetDirectoryName(folder);
            }
            return Path.Combine(folder, "stubs", "books", "media", file);
        }
    }
}
