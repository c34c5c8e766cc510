// BookMaker: a stand-in for the real books' publishing tool, which is not available. It writes .mbk
// dictionary books and .mbp (pronunciation) / .mbi (image) media banks from a plain text source.
//
// Binary layout of .mbk books and .mbp/.mbi banks (the application's reader reads exactly this):
// - Little-endian, BinaryWriter; strings as BinaryWriter.Write(string) (UTF-8, 7-bit length prefix).
// - A block is 16384 bytes; block n starts at byte n * 16384.
// - Header at byte 0: int32 byte position of the index directory; string book name; string opposite
//   book name (the Name of the opposite book, e.g. "Czech-English"); bool display blocks; bool
//   display top block. Banks write "", "", false, false.
// - Entry data (books) or media data (banks) follow the header, one item after the other.
//   A book stores each entry's UTF-8 text encrypted so that
//   Utility.ByteArrayDecrypt(stored, DataPos / 16384, DataLen) gives it back (see Encrypt below).
//   A bank stores each media file's bytes as they are.
// - Index blocks start at the first block boundary after the data. Each index owns `block count`
//   whole consecutive blocks from its first block. A block holds an int32 record count, then the
//   records: string title, int64 data position, int64 data length. Records are sorted over the whole
//   index by key = title with diacritics removed (NormalizationForm.FormD, NonSpacingMark chars
//   dropped), then ToLowerInvariant; string.CompareOrdinal on the keys, ties by title (ordinal),
//   then by data position. A block is filled with records while they fit in its 16384 bytes, then
//   the next block starts. An index with no records gets 1 block holding count 0.
// - Index directory, at the block boundary after the last index block (its position is the
//   header's int32): int32 number of indexes; per index: string index type, string language,
//   int32 first block, int32 block count.
// - Books have the indexes "primary", "phrase", "translation", "amendment" (in that order); banks
//   one index, "pronunciation" (.mbp) or "image" (.mbi), whose titles are the media file names
//   (e.g. "dog.mp3") and whose data is the file.
//
// Source format (UTF-8 text, one item a line):
// - Blank lines and lines starting with '#' are skipped.
// - "key: value" lines: id (six characters, e.g. EnCs01; output <id>.mbk/.mbp/.mbi), name (e.g.
//   English-Czech), opposite (name of the opposite book), language (of headwords, phrases and
//   amendments, e.g. en), target (language of translations, default = language), blocks and
//   topblock (true/false, default false), media (folder of the media files, relative to the
//   source file, default "media"), imagebank (false: write no .mbi, as a book whose id starts with
//   "Cs" takes its images from the opposite book's bank; default true).
// - Every line starting with '<' is one entry, stored exactly as written (tabs included), e.g.
//   <H>dog<VID>dog.mp3<I>dog1.png<P>pes<EOB><F>~ days<P>psí dny<EOB>
//   Tags are split as AppDataFormater.DataToXml splits them; a tag's text runs to the next tag.
//   Index titles: primary = the <H> text without <HI>n</HI>, <DP>, <KP> markup; phrase = each <F>
//   text with '~' replaced by the headword; translation = each <P> text; amendment = each <TI>
//   text (all trimmed; empty ones and repeats within one entry skipped). Each <VID> file goes into
//   the .mbp bank, each <I> file into the .mbi bank (each file once).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace TordaRa.Stubs {
  public static class BookMaker {
    private const int BlockSize = 16384;

    // The same split as AppDataFormater.DataToXml: odd items are tag names, even items their text.
    private const string TagPattern = "<([^ ]{1})>|<(VID)>|<(EOB)>|<(TI)>|<(PT)>|<(PF)>|<(oddGj/)>|" +
                                      "<(TN)>|<(TV)>|<(TO)>|<(GK)>|<(GN)>|<(GT)>|<(GTK)>";

    private class Record { public string Title, Key; public long Pos, Len; }

    private class Index {
      public string Type, Language;
      public List<Record> Records = new List<Record>();
      public int First, Count;
      public Index(string type, string language) { Type = type; Language = language; }
    }

    public static int Main(string[] args) {
      if (args.Length < 2) {
        Console.Error.WriteLine("usage: BookMaker.exe <source.txt> [<source2.txt> ...] <outputDir>");
        return 1;
      }
      try {
        for (int i = 0; i < args.Length - 1; i++) {
          Make(args[i], args[args.Length - 1]);
          Console.WriteLine("made " + args[i]);
        }
        return 0;
      }
      catch (Exception e) {
        Console.Error.WriteLine("BookMaker: " + e.Message);
        return 1;
      }
    }

    /// <summary>Writes &lt;id&gt;.mbk, and .mbp / .mbi when the source names media, into outputDir.</summary>
    public static void Make(string sourceFile, string outputDir) {
      var head = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
      var entries = new List<string>();
      string[] lines = File.ReadAllLines(sourceFile, Encoding.UTF8);
      for (int n = 0; n < lines.Length; n++) {
        string line = lines[n];
        if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
        if (line.StartsWith("<")) { entries.Add(line); continue; }
        int colon = line.IndexOf(':');
        if (colon <= 0)
          throw new FormatException(sourceFile + ":" + (n + 1) + ": expected 'key: value' or an entry starting with '<'");
        head[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
      }
      string id = Get(head, "id", "");
      if (id.Length != 6) throw new FormatException(sourceFile + ": 'id' must have six characters, e.g. EnCs01");
      string language = Get(head, "language", "");
      string mediaDir = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(sourceFile)), Get(head, "media", "media"));
      Directory.CreateDirectory(outputDir);

      var indexes = new List<Index> {
        new Index("primary", language), new Index("phrase", language),
        new Index("translation", Get(head, "target", language)), new Index("amendment", language) };
      var sounds = new List<string>();
      var images = new List<string>();

      using (var w = new BinaryWriter(File.Create(Path.Combine(outputDir, id + ".mbk")), new UTF8Encoding(false))) {
        WriteHeader(w, Get(head, "name", id), Get(head, "opposite", ""),
          Get(head, "blocks", "false") == "true", Get(head, "topblock", "false") == "true");
        foreach (string entry in entries) {
          byte[] text = Encoding.UTF8.GetBytes(entry);
          long pos = w.BaseStream.Position;
          w.Write(Encrypt(text, pos / BlockSize));
          AddTitles(entry, pos, text.Length, indexes, sounds, images);
        }
        WriteIndexes(w, indexes);
      }
      if (sounds.Count > 0)
        WriteBank(Path.Combine(outputDir, id + ".mbp"), "pronunciation", language, mediaDir, sounds);
      if (images.Count > 0 && Get(head, "imagebank", "true") == "true")
        WriteBank(Path.Combine(outputDir, id + ".mbi"), "image", language, mediaDir, images);
    }

    private static string Get(Dictionary<string, string> head, string key, string fallback) {
      string v;
      return head.TryGetValue(key, out v) ? v : fallback;
    }

    private static void AddTitles(string entry, long pos, long len, List<Index> indexes,
                                  List<string> sounds, List<string> images) {
      string[] parts = Regex.Split(entry, TagPattern);
      string headword = "";
      var seen = new HashSet<string>();
      for (int i = 1; i + 1 < parts.Length; i += 2) {
        string tag = parts[i], text = parts[i + 1];
        Index index = null;
        if (tag == "H") {
          text = Regex.Replace(text, "<HI>[0-9]+</HI>|<DP>|</DP>|<KP>|</KP>", "").Trim();
          headword = text;
          index = indexes[0];
        }
        else if (tag == "F") { text = text.Trim().Replace("~", headword); index = indexes[1]; }
        else if (tag == "P") { text = text.Trim(); index = indexes[2]; }
        else if (tag == "TI") { text = text.Trim(); index = indexes[3]; }
        else if (tag == "VID" && !sounds.Contains(text.Trim())) sounds.Add(text.Trim());
        else if (tag == "I" && !images.Contains(text.Trim())) images.Add(text.Trim());
        if (index != null && text.Length > 0 && seen.Add(index.Type + "\n" + text))
          index.Records.Add(new Record { Title = text, Pos = pos, Len = len });
      }
    }

    private static void WriteHeader(BinaryWriter w, string name, string opposite, bool blocks, bool topBlock) {
      w.Write(0); // index directory position, filled in by WriteIndexes
      w.Write(name);
      w.Write(opposite);
      w.Write(blocks);
      w.Write(topBlock);
    }

    private static void WriteBank(string path, string type, string language, string mediaDir, List<string> files) {
      var index = new Index(type, language);
      using (var w = new BinaryWriter(File.Create(path), new UTF8Encoding(false))) {
        WriteHeader(w, "", "", false, false);
        foreach (string file in files) {
          string full = Path.Combine(mediaDir, file);
          if (!File.Exists(full)) throw new FileNotFoundException("media file not found: " + full);
          byte[] data = File.ReadAllBytes(full);
          index.Records.Add(new Record { Title = file, Pos = w.BaseStream.Position, Len = data.Length });
          w.Write(data);
        }
        WriteIndexes(w, new List<Index> { index });
      }
    }

    private static void WriteIndexes(BinaryWriter w, List<Index> indexes) {
      int block = (int)((w.BaseStream.Position + BlockSize - 1) / BlockSize);
      foreach (Index index in indexes) {
        foreach (Record r in index.Records) r.Key = IndexKey(r.Title);
        List<Record> sorted = index.Records.OrderBy(r => r.Key, StringComparer.Ordinal)
          .ThenBy(r => r.Title, StringComparer.Ordinal).ThenBy(r => r.Pos).ToList();
        var blocks = new List<List<Record>>();
        var current = new List<Record>();
        int used = 4;
        foreach (Record r in sorted) {
          int size = StringSize(r.Title) + 16;
          if (4 + size > BlockSize) throw new InvalidOperationException("index title too long: " + r.Title);
          if (used + size > BlockSize) { blocks.Add(current); current = new List<Record>(); used = 4; }
          current.Add(r);
          used += size;
        }
        blocks.Add(current);
        index.First = block;
        index.Count = blocks.Count;
        foreach (List<Record> records in blocks) {
          w.BaseStream.Position = (long)block++ * BlockSize;
          w.Write(records.Count);
          foreach (Record r in records) { w.Write(r.Title); w.Write(r.Pos); w.Write(r.Len); }
        }
      }
      int directory = block * BlockSize;
      w.BaseStream.Position = directory;
      w.Write(indexes.Count);
      foreach (Index index in indexes) {
        w.Write(index.Type);
        w.Write(index.Language);
        w.Write(index.First);
        w.Write(index.Count);
      }
      w.BaseStream.Position = 0;
      w.Write(directory);
    }

    private static int StringSize(string s) {
      int n = Encoding.UTF8.GetByteCount(s), size = n + 1;
      for (n >>= 7; n > 0; n >>= 7) size++;
      return size;
    }

    /// <summary>The sort key of an index title: diacritics removed, lower case.</summary>
    private static string IndexKey(string title) {
      var sb = new StringBuilder();
      foreach (char c in title.Normalize(NormalizationForm.FormD))
        if (CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark) sb.Append(c);
      return sb.ToString().ToLowerInvariant();
    }

    /// <summary>Utility.ByteArrayDecrypt's rule for one byte, copied: what the application makes of it.</summary>
    private static byte DecryptByte(int stored, long j, int i) {
      long v = stored - j - i;
      if (v > 255) v -= 255;
      else if (v < 0) v += 255;
      return unchecked((byte)v);
    }

    /// <summary>Picks, byte by byte, stored values that DecryptByte turns back into plain.</summary>
    private static byte[] Encrypt(byte[] plain, long blockNumber) {
      long j = plain.Length > 0 ? blockNumber % plain.Length : 0;
      if (blockNumber % 2 != 0) j = -j;
      var stored = new byte[plain.Length];
      for (int i = 0; i < plain.Length; i++) {
        int s = 0;
        while (s < 256 && DecryptByte(s, j, i) != plain[i]) s++;
        if (s == 256) throw new InvalidOperationException("byte " + plain[i] + " cannot be stored at offset " + i);
        stored[i] = (byte)s;
      }
      return stored;
    }
  }
}
