namespace TordaRa.Properties
{
  /// <summary>
  ///    Klasa s fortno urejenimi viri za iskanje po kulturi, viri itd.
  /// </summary>
  // Ta razred je ustvarjen samodejno s programom StronglyTypedResourceBuilder
  // z uporabo same datoteke za dodajanje ali odstranjevanje elementov člana. 
  //
  // Tudi, če to urejate, ne naredite tega. Če želite dodati ali odstraniti član, 
  // uredite datoteko .resx in nato znova zaženite program ResGen
  // (s pošiljanjem /str vhodu) ali Builda VS projekt.
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
  internal class Messages 
  {
    /// <summary>
    /// Created on first use by ResourceManager and then shared for the life of the process.
    /// </summary>
    private static global::System.Resources.ResourceManager resourceMan;
    
    /// <summary>
    /// While this stays null, lookups use the current UI culture of the calling thread.
    /// </summary>
    private static global::System.Globalization.CultureInfo resourceCulture;
    
    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    internal Messages() 
	{
    }
    
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    internal static global::System.Resources.ResourceManager ResourceManager 
	{
      get 
	  {
        // Lazy creation without a lock. Two threads can each build a manager, and the last one
        // stored wins; both give the same strings.
        if (object.ReferenceEquals(resourceMan, null)) 
		{
          // The base name must match the embedded .resx resource name, or every lookup below fails
          // at run time.
          global::System.Resources.ResourceManager rm = new global::System.Resources.ResourceManager("TordaRa.Properties.Messages", typeof(Messages).Assembly);
          resourceMan = rm;
        }
        return resourceMan;
      }
    }
    
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    internal static global::System.Globalization.CultureInfo Culture 
	{
      get 
	  {
        return resourceCulture;
      }
      set 
	  {
        // Setting this affects every later lookup through this class, on all threads.
        resourceCulture = value;
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to Izbrani jezik &quot;{0}&quot; ni veljaven! Izbran je bil jezik &quot;{1}&quot;..
    /// </summary>
    internal static string eInvalidSelectedLanguage 
	{
      get {
        // The text holds two format placeholders, so callers must pass both arguments to
        // string.Format. Like every getter here, it returns null if the key is missing from the
        // resources.
        return ResourceManager.GetString("eInvalidSelectedLanguage", resourceCulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to Že Obstaja!.
    /// </summary>
    internal static string mAlreadyExists
	{
      get {
        // Short caption, paired with mAlreadyExistsDictionaryLong or mAlreadyExistsThemeLong as
        // the message body.
        return ResourceManager.GetString("mAlreadyExists", resourceCulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to Vnesite označevalnik (ključ) za slovarček in tudi prevod.
    /// </summary>
    internal static string mAlreadyExistsDictionaryLong
	{
      get {
        return ResourceManager.GetString("mAlreadyExistsDictionaryLong", resourceCulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to Vnesite ključ za datoteko teme in tudi naslov teme..
    /// </summary>
    internal static string mAlreadyExistsThemeLong
	{
      get {
        return ResourceManager.GetString("mAlreadyExistsThemeLong", resourceCulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to Nepričakovana napaka!.
    /// </summary>
    internal static string mArgumentException
	{
      get {
        return ResourceManager.GetString("mArgumentException", resourceCulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to Potrditev dejanja.
    /// </summary>
    internal static string mConfirmation
	{
      get {
        return ResourceManager.GetString("mConfirmation", resourceCulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to Ali res želite spreminjati jezik v &quot;{0}&quot;?.
    /// </summary>
    internal static string mConfirmationLong
	{
      get {
        // The text holds one placeholder, so callers must supply one argument to string.Format.
        return ResourceManager.GetString("mConfirmationLong", resourceCulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to Ime ni vnešeno!.
    /// </summary>
    internal static string mEmptyTitle
	{
      get {
        // Caption shared by the dictionary and theme variants of the empty-name message.
        return ResourceManager.GetString("mEmptyTitle", resourceCulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to Vnesite označevalnik (ključ) slovarčka..
    /// </summary>
    internal static string mEmptyTitleDictionaryLong
	{
      get {
        return ResourceManager.GetString("mEmptyTitleDictionaryLong", resourceCulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to Vnesite ime teme..
    /// </summary>
    internal static string mEmptyTitleThemeLong
	{
      get {
        return ResourceManager.GetString("mEmptyTitleThemeLong", resourceCulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to Neveljavna datoteka!.
    /// </summary>
    internal static string mInvalidFile
	{
      get {
        return ResourceManager.GetString("mInvalidFile", resourceCulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to Datoteka v katere želite izvoziti nastavitve slovarčka je neveljavna..
    /// </summary>
    internal static string mInvalidFileDictionarySettingsLong
	{
      get {
        return ResourceManager.GetString("mInvalidFileDictionarySettingsLong", resourceCulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to Datoteka z razporedom oken, ki ste jo izbrali ni veljavna..
    /// </summary>
    internal static string mInvalidFileLayoutLong
	{
      get {
        return ResourceManager.GetString("mInvalidFileLayoutLong", resourceCulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to Ime ni veljavno!.
    /// </summary>
    internal static string mInvalidFileName
	{
      get {
        return ResourceManager.GetString("mInvalidFileName", resourceCulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to Ime ne sme vsebovati naslednjih znakov: &apos;\&apos; &apos;/&apos; &apos;:&apos; &apos;*&apos; &apos;?&apos; &apos;&quot;&apos; &apos;&lt;&apos; &apos;&gt;&apos; &apos;|&apos;.
    /// </summary>
    internal static string mInvalidFileNameLong
	{
      get {
        // Lists the characters the name check rejects. If that check changes, this resource must
        // be edited to match.
        return ResourceManager.GetString("mInvalidFileNameLong", resourceCulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to Datoteka, ki ste jo izbrali, ni veljavna datoteka z nastavitvami..
    /// </summary>
    internal static string mInvalidFileSettingsLong
	{
      get {
        return ResourceManager.GetString("mInvalidFileSettingsLong", resourceCulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to Datoteka XSL, ki ste jo izbrali, ni veljavna..
    /// </summary>
    internal static string mInvalidFileStylesheetLong
	{
      get {
        return ResourceManager.GetString("mInvalidFileStylesheetLong", resourceCulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to Datoteka, ki ste jo izbrali, ni veljavna datoteka s temo..
    /// </summary>
    internal static string mInvalidFileThemeLong
	{
      get {
        return ResourceManager.GetString("mInvalidFileThemeLong", resourceCulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to Datoteka, ki ste jo izbrali, ni veljavna datoteka s slovarčkom uporabnika..
    /// </summary>
    internal static string mInvalidFileUserDictionaryLong
	{
      get {
        return ResourceManager.GetString("mInvalidFileUserDictionaryLong", resourceCulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to Datoteka ne obstaja ali pa je napačna!.
    /// </summary>
    internal static string mInvalidOrMissingFile
	{
      get {
        return ResourceManager.GetString("mInvalidOrMissingFile", resourceCulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to Datoteka z vsebino, ki ste jo izbrali, ne obstaja ali pa je napačna..
    /// </summary>
    internal static string mInvalidOrMissingMultimediaFileLong
	{
      get {
        return ResourceManager.GetString("mInvalidOrMissingMultimediaFileLong", resourceCulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to Datoteka z izgovorjavo, ki ste jo izbrali, ne obstaja ali pa je napačna..
    /// </summary>
    internal static string mInvalidOrMissingPronunciationFileLong
	{
      get {
        return ResourceManager.GetString("mInvalidOrMissingPronunciationFileLong", resourceCulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to Najdeni novi slovarček!.
    /// </summary>
    internal static string mNewDictionaryFound
	{
      get {
        return ResourceManager.GetString("mNewDictionaryFound", resourceCulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to Nov slovarček je bil najden: &quot;{0}&quot;. Ali ga želite sprejeti?.
    /// </summary>
    internal static string mNewDictionaryFoundLong
	{
      get {
        // The text holds one placeholder, filled by the caller through string.Format.
        return ResourceManager.GetString("mNewDictionaryFoundLong", resourceCulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to Ni aktivnih knjig!.
    /// </summary>
    internal static string mNoActiveBook
	{
      get {
        return ResourceManager.GetString("mNoActiveBook", resourceCulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to Morate izbrati eno ali nekaj knjig oziroma imeti bar eno knjigo aktivno..
    /// </summary>
    internal static string mNoActiveBookLong
	{
      get {
        return ResourceManager.GetString("mNoActiveBookLong", resourceCulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to Omejen dostop!.
    /// </summary>
    internal static string mRestrictedFileAccess
	{
      get {
        return ResourceManager.GetString("mRestrictedFileAccess", resourceCulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to Datoteka {0} ne vsebuje potrebnih dovoljenj za dostop..
    /// </summary>
    internal static string mRestrictedFileAccessLong
	{
      get {
        // The text holds one placeholder, filled by the caller through string.Format.
        return ResourceManager.GetString("mRestrictedFileAccessLong", resourceCulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to Vnešen ključ za temo že obstaja!.
    /// </summary>
    internal static string mThemeKeywordAlreadyExists
	{
      get {
        // Used as a caption; it has no placeholders.
        return ResourceManager.GetString("mThemeKeywordAlreadyExists", resourceCulture);
      }
    }
  }
}
