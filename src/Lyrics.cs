/*
 * Describes the narrated-book timing data used by UIFunctionLyrics, as nested book, page, section
 * and word classes. All values are strings. cue_start_ms is parsed as a float in milliseconds and
 * compared with audio time, and sections[0].text serves as the plain-text fallback.
 */
using System.Collections.Generic;

[System.Serializable]
public class LyricsWords
{
    public string word_sequence;
    public string word_text;
    public string cue_start_ms;
    public string cue_end_ms;
    public string boundingbox_top;
    public string boundingbox_left;
    public string boundingbox_width;
    public string boundingbox_height;
}

[System.Serializable]
public class LyricsSections
{
    public string section_sequence;
    public string text;
    public string audio_filename;
    public List<LyricsWords> words;
}

[System.Serializable]
public class LyricsPages
{
    public string page_number;
    public List<LyricsSections> sections;
}

[System.Serializable]
public class LyricsRoot
{
    public string book_id;
    public List<LyricsPages> pages;
}
