/*
 * Named Char constants for ASCII control codes and a few other characters, so printing code can
 * use names in place of escape literals.
 */
using System;

namespace CyveVio
{
    public static class AsciiControlChars
    {
        public const Char Nul = '\x00';
        public const Char FormFeed = '\x0C';
        public const Char Escape = '\x1B';
        public const Char Newline = '\x0A';
        public const Char GroupSeparator = '\x1D';
        public const Char HorizontalTab = '\x09';
        public const Char CarriageReturn = '\x0D';
        public const Char Cancel = '\x18';
        public const Char DataLinkEscape = '\x10';
        public const Char Large = '\x14';
        public const Char EndOfTransmission = '\x04';
        public const Char FileSeparator = '\x1C';

        /// <summary>
        /// These three are ordinary characters, not control codes, and keep the names they are
        /// given here.
        /// </summary>
        public const Char reverse = '@';
        public const Char rev = 'Ć';
        public const Char e = 'ā';
    }
}
