using System;
using System.Collections.Generic;
using System.Collections;
using System.Globalization;
using System.Windows.Forms;
using System.Drawing;
using TordaRa.Logic;
using TordaRa.Data;

namespace TordaRa.Presentation
    {
    /// <summary>
    /// The ImagesThumbnailsToolWindow class.
    /// </summary>
    internal partial class ImagesThumbnailsToolWindow : Form
        {
        // Delegats za asinhroni klic brskanja po besedilu mbeApp.appSearcher.Search()
        internal delegate void SearchInformer(string text);
        /// <summary>
        /// Name suffixes for the generated controls. The click handlers strip exactly this many
        /// characters to recover the leading index, so each name must stay index + suffix.
        /// </summary>
        private static string ImageBtnNameAdd = "ImageBtn";
        private static string ImagePanelNameAdd = "ImagePnl";

        /// <summary>
        /// Button titles stored in creation order, so index n matches the control named n + suffix.
        /// </summary>
        private ArrayList imagesTexts = new ArrayList();
        private ArrayList loadedImagesList;

        internal ImagesThumbnailsToolWindow(ArrayList loadedImagesList)
            {
            this.loadedImagesList = loadedImagesList;
            InitializeComponent();
            }

        #region Events
        /// <summary>
        /// Upravlja dogodek, ki nastane, ko se prva prikaže slika, ki pripada iskanemu besedilu
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void ImagesThumbnailsToolWindow_Load(object sender, EventArgs e)
            {
            // Controls are created here, so the size is known only after DisplayImages runs.
            Size newClientSize = DisplayImages();

            // Če je delovno območje višje od MaxThumbnailsHeight, ga omeji
            if (newClientSize.Height > MbeSettings.MaxThumbnailsHeight)
                {
                // When the height is capped at MaxThumbnailsHeight, the width grows by 15 so the
                // content still fits beside the scrolled area.
                newClientSize = new Size(newClientSize.Width + 15, MbeSettings.MaxThumbnailsHeight);
                }
            ClientSize = newClientSize;

            // Dodamo še ime iskanega gesla
            string title = MbeApp.appSearcher.CurrentKeyword.Title;
            // Needs a non-empty title, because Substring(0, 1) fails on an empty string. For
            // example, "dog" becomes "Dog".
            string firstChar = title.Substring(0, 1);
            firstChar = firstChar.ToUpper(CultureInfo.CurrentCulture);
            title = firstChar + title.Substring(1, title.Length - 1);
            this.Text = title + " - " + this.Text;
            }

        /// <summary>
        /// Ob zapiranju zapre vsa okna v lasti tega okna in sprosti tokove s slikami.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.FormClosingEventArgs"/> instance containing the event data.</param>
        private void ImagesThumbnailsToolWindow_FormClosing(object sender, FormClosingEventArgs e)
            {
            foreach (Form ownedForm in this.OwnedForms)
                {
                // Zapremo vsa okna v lasti tega okna.
                ownedForm.Close();
                }

            // Potrebno je sprostiti streams, ki so še zasedeni s slikami
            // Za vsako sliko se zavrtimo po seznamu slik in preverimo, če je ta slika še 
            // odprta na nekem streamu
            foreach (DisplayedImage displayedImage in this.loadedImagesList)
                {
                // Index of the stream to drop. It is removed after the loop, because a list cannot
                // be changed while foreach runs over it.
                int index = -1;
                int listCounter = 0;

                foreach (MultimediaStreamStruct mmPair
                    in MbeApp.multimediaDataLoader.LoadedImagesStreams)
                    {
                    // A stream is matched by file name and by length equal to the image Id. Only
                    // the first match per image is closed and removed.
                    if ((mmPair.MultimediaStream.CanRead) &&
                        (mmPair.MultimediaName == displayedImage.FileName) &&
                        (mmPair.MultimediaStream.Length == displayedImage.Id))
                        {
                        mmPair.MultimediaStream.Close();
                        index = listCounter;
                        break;
                        }
                    listCounter++;
                    }
                if (index != -1)
                    {
                    MbeApp.multimediaDataLoader.LoadedImagesStreams.RemoveAt(index);
                    }
                }
            }

        /// <summary>
        /// Upravlja dogodke na tipkovnici, kadar je fokus na imagesToolWindow okna.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.KeyPressEventArgs"/> instance containing the event data.</param>
        private void ImagesThumbnailsToolWindow_KeyPress(object sender, KeyPressEventArgs e)
            {
            // KeyPreview lets the form see Escape even when a child control has focus.
            if (e.KeyChar == (char)Keys.Escape)
                {
                this.Close();
                }
            }

        /// <summary>
        /// Ko okensko orodje <see cref="ImagesThumbnailsToolWindow"/> prikažemo ali skrijemo, enako storimo
        /// z vsemi okni v njegovi lasti.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void ImagesThumbnailsToolWindow_VisibleChanged(object sender, EventArgs e)
            {
            if (this.Visible)
                {
                // Oknu je bila spremenjena vidljivost na vidno. Prikazati moramo tudi 
                // vse forme v lasti tega okna.
                foreach (Form ownedForm in this.OwnedForms)
                    {
                    ownedForm.Visible = true;
                    // Owned forms are minimized while hidden and restored to Normal when this
                    // window shows again.
                    ownedForm.WindowState = FormWindowState.Normal;
                    }
                }
            else
                {
                // Oknu je bila spremenjena vidljivost na nevidno. Makniti moramo z vidnega mesta tudi 
                // vse forme v lasti tega okna.
                foreach (Form ownedForm in this.OwnedForms)
                    {
                    ownedForm.Visible = false;
                    ownedForm.WindowState = FormWindowState.Minimized;
                    }
                }
            }
        #endregion

        private void SearchRun(string text)
            {
            // Iskanje izvedemo asinhrono (prek delegata)
            SearchInformer asyncSearch = new SearchInformer(AsyncSearch);
            // Pozovemo delegata, da se asinhrono izvede
            asyncSearch.BeginInvoke(text, null, null);
            }

        /// <summary>
        /// Izvede asinhrono brskanje po besedilu
        /// </summary>
        /// <param name="text">The text.</param>
        private void AsyncSearch(string text)
            {
            MbeApp.appSearcher.Search(text, this.Owner);
            }

        #region Display
        private Size DisplayImages()
            {
            // counter is both the grid position and the index used in control names.
            int counter = 0;

            int column = 0;
            int row = 0;
            int imageLeft = 5;
            int imageTop = 5;

            //for the formwidth and formheight
            int formWidth = 5;
            int formHeight = 5;

            foreach (DisplayedImage displayedImage in loadedImagesList)
                {
                Point imgLocation = new Point(imageLeft, imageTop);
                this.CreatePictureBox(displayedImage, imgLocation, counter);

                // The button sits 5 px below the 100 px picture.
                Point btnLocation = new Point(imageLeft + 1, imageTop + MbeSettings.MaxImageHeight + 5);
                this.CreateButton(displayedImage.ImageTitle, btnLocation, counter);

                //for the client height and width
                if (imageLeft + MbeSettings.MaxImageWidth + 10 > formWidth)
                    {
                    formWidth = imageLeft + MbeSettings.MaxImageWidth + 10;
                    }
                if (imageTop + MbeSettings.MaxImageHeight + 23 + 10 > formHeight)
                    {
                    formHeight = imageTop + MbeSettings.MaxImageHeight + 23 + 10;
                    }

                counter++;

                // Five thumbnails per row. Each cell is 110 px wide and 133 px tall (100 image + 5
                // gap + 23 button + 5). For example, counter 7 gives column 2 and row 1, so left
                // = 225 and top = 138.
                column = counter % 5;
                row = counter / 5;

                imageLeft = column * 110 + 5;
                imageTop = row * 133 + 5;
                }

            //for the client height and width
            return new Size(formWidth, formHeight);
            }

        private void pictureBox_Click(object sender, System.EventArgs e)
            {
            try
                {
                PictureBox pb = (PictureBox)sender;
                // Removes the suffix length. For example, "12ImagePnl" becomes "12".
                string name = pb.Name.Remove(pb.Name.Length - 1 - (ImagePanelNameAdd.Length - 1));
                int imageIndex = int.Parse(name, CultureInfo.CurrentCulture);
                DisplayedImage displayedImage = (DisplayedImage)loadedImagesList[imageIndex];
                IllustrationFrm imgFrm = new IllustrationFrm(displayedImage);
                imgFrm.Show(this);
                }
            catch (System.InvalidCastException)
                {
                }
            catch (System.ArgumentException)
                {
                }
            catch (System.OverflowException)
                {
                }
            catch (System.FormatException)
                {
                }
            }

        private void pictureBox_MouseEnter(object sender, System.EventArgs e)
            {
            PictureBox pictureBox = (PictureBox)sender;
            pictureBox.BackColor = Color.LightSteelBlue;
            }

        private void pictureBox_MouseLeave(object sender, System.EventArgs e)
            {
            PictureBox pictureBox = (PictureBox)sender;
            pictureBox.BackColor = Color.White;
            }

        private void button_Click(object sender, System.EventArgs e)
            {
            Button btn = (Button)sender;
            string name = btn.Name.Remove(btn.Name.Length - 1 - (ImageBtnNameAdd.Length - 1));
            // Parsed as short, so more than 32767 buttons would overflow; this handler has no
            // catch.
            int imageIndex = short.Parse(name, CultureInfo.CurrentCulture);
            SearchRun(imagesTexts[imageIndex] as string);
            }

        private void button_MouseEnter(object sender, System.EventArgs e)
            {
            Button btn = (Button)sender;
            btn.BackColor = Color.LightSteelBlue;
            }

        private void button_MouseLeave(object sender, System.EventArgs e)
            {
            Button btn = (Button)sender;
            btn.BackColor = Color.White;
            }

        private void CreatePictureBox(DisplayedImage displayedImage, Point panelLocation, int counter)
            {
            PictureBox picBox = new PictureBox();

            // Names are built with the current culture and parsed back with the same culture, so
            // the round trip stays consistent.
            picBox.Name = counter.ToString(CultureInfo.CurrentCulture) + ImagePanelNameAdd;
            picBox.ClientSize = new Size(MbeSettings.MaxImageWidth, MbeSettings.MaxImageHeight);
            picBox.BackColor = Color.White;
            picBox.BorderStyle = BorderStyle.Fixed3D;
            picBox.Image = displayedImage.ImageData;
            picBox.SizeMode = PictureBoxSizeMode.CenterImage;

            picBox.Click += new EventHandler(this.pictureBox_Click);
            picBox.MouseEnter += new EventHandler(this.pictureBox_MouseEnter);
            picBox.MouseLeave += new EventHandler(this.pictureBox_MouseLeave);

            this.Controls.Add(picBox);

            picBox.Location = panelLocation;
            }

        private void CreateButton(string displayedImageTitle, Point buttonLocation, int counter)
            {
            // Skrajšamo pritisnjen gumb, saj se napis razlije preko dvakratne širine
            string btnText = displayedImageTitle;
            // Titles over 12 characters are cut to 12 and followed by "..."; the full text stays
            // in the tooltip. For example, a 20-character title shows 15 characters.
            if (btnText.Length > MbeSettings.MaxMultimediaTitleLen)
                {
                btnText = btnText.Substring(0, MbeSettings.MaxMultimediaTitleLen) + "...";
                }

            // Kreacija novega gumba
            Button btn = new Button();

            btn.Name = counter.ToString(CultureInfo.CurrentCulture) + ImageBtnNameAdd;
            btn.Text = btnText;
            this.mbeToolTip.SetToolTip(btn, displayedImageTitle);

            // The title must be added here, in the same order as the counter, or button_Click will
            // look up the wrong title.
            this.imagesTexts.Add(displayedImageTitle);

            btn.Size = new Size(MbeSettings.MaxImageWidth, 23);
            btn.BackColor = Color.White;
            btn.FlatStyle = FlatStyle.Flat;

            btn.Click += new EventHandler(this.button_Click);
            btn.MouseEnter += new EventHandler(this.button_MouseEnter);
            btn.MouseLeave += new EventHandler(this.button_MouseLeave);

            // Pripnemo gumb v tabelo gumbov in predmetov na formi
            this.Controls.Add(btn);

            btn.Location = buttonLocation;
            }
        #endregion
        }
    }
