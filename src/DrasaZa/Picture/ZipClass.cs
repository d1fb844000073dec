/*
 * Describes a book's word-timing data as nested serializable classes: a book holds pages, pages
 * hold sections, and sections hold words with cue times and bounding boxes. Every value is kept as
 * a string.
 */
using System.Collections.Generic;

namespace DrasaZa.Picture
{
    [System.Serializable]
    public class ZipWordsItem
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
    public class ZipSectionsItem
    {
        public string section_sequence;
        public string text;
        public string audio_filename;
        public List<ZipWordsItem> words;
    }

    [System.Serializable]
    public class ZipPagesItem
    {
        public string page_number;
        public List<ZipSectionsItem> sections;

    }

    [System.Serializable]
    public class ZipRoot
    {
        public string book_id;
        public List<ZipPagesItem> pages;
    }
}
