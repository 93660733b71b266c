/*
 * Builds, in its constructor, a fixed list of 227 dialling entries, each pairing a display name, a
 * digits-only prefix string, a WPF flag image and a flag file name. Each flag starts as a
 * System.Drawing resource bitmap whose GDI handle goes to createBitmapSourceFromHBitmap, which
 * copies it into a BitmapSource and then frees the handle through DeleteObject. Entries are
 * appended in a fixed order: by prefix length first, then by prefix value. The whole fill runs
 * inside one try with an empty catch, so a failing entry stops the fill silently and the list
 * keeps only the entries added before it.
 */
#region Using Directives

using System.Windows;
using System.Windows.Documents;
using System.Windows.Media.Imaging;
using System.Windows.Controls;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Net.NetworkInformation;
using System.Net.Mail;

using TradingWindowService.Interface;
using TradingWindowService.Models;
using CoreComm;
using DTF_Trace;
using TradingWindowService.Constants;

using AlriMex;

using Microsoft.Win32;


#endregion

namespace AlriMex.Resources
{
    /// <summary>
    /// List of countries with their international dialling prefixes and flags
    /// </summary>

    public class CCountryPrefixCollection : List<CCountryPrefix>
    {
        /// <summary>
        /// Default constructor - fills the list with all known country prefixes.
        /// </summary>

        public CCountryPrefixCollection()
            : base()
        {
            // One try spans all 227 entries. Its catch is empty, so the constructor never throws;
            // any failure stops the fill at that entry, and the list keeps every entry added
            // before it. Example: if the Egypt resource throws, Count ends at 3 (Canada, United
            // States, Russia).
            try
            {
                // First entry, index 0. Each entry is built fully (name, prefix, flag, file name)
                // and added only at the end, so a failure in the flag step never puts a
                // half-filled entry in the list.
                CCountryPrefix cPrefix = new CCountryPrefix();
                cPrefix.CountryName = "Canada";
                // Prefix holds the calling code as bare digits, with no plus sign or leading
                // zeros. Canada and the United States both hold '1', so Prefix alone does not
                // identify one entry.
                cPrefix.Prefix = "1";
                // The System.Drawing bitmap from the resources is turned into a WPF BitmapSource
                // through a GDI bitmap handle. The source rectangle starts at (0, 0) and takes
                // Width and Height from the same resource, so it always covers the whole picture.
                // A rectangle reaching past the bitmap would throw and end the fill at this entry.
                // A null palette (IntPtr.Zero) and FromEmptyOptions keep the picture's own size,
                // so a 16 x 11 resource gives a 16 x 11 BitmapSource. The GDI handle is deleted
                // once the picture has been copied. The BitmapSource is not
                // frozen here, so it belongs to the thread that runs this constructor. Build the
                // collection on the thread whose controls show the flags.
                cPrefix.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Canada.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Canada.Width,
                                                               AlriMex.Properties.Resources.Canada.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                // FlagFilename is a separate literal, not read from the resource, so it and the
                // resource bitmap used above have to be kept in step by hand.
                cPrefix.FlagFilename = "Canada.png";
                // Count is now 1. Add appends to the end, so the list's order is exactly the order
                // of these blocks.
                this.Add(cPrefix);

                // Index 1 repeats prefix '1'; a search by prefix that takes the first hit returns
                // Canada at index 0, never this entry.
                CCountryPrefix cPrefix2 = new CCountryPrefix();
                cPrefix2.CountryName = "United States";
                cPrefix2.Prefix = "1";
                cPrefix2.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.United_States.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.United_States.Width,
                                                               AlriMex.Properties.Resources.United_States.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix2.FlagFilename = "United_States.png";
                // Count is 2; both entries with prefix '1' are in place before any other entry.
                this.Add(cPrefix2);

                // Index 2 closes the one-digit block. No longer prefix in the list starts with
                // '7', so '7' overlaps no other entry.
                CCountryPrefix cPrefix3 = new CCountryPrefix();
                cPrefix3.CountryName = "Russia";
                cPrefix3.Prefix = "7";
                cPrefix3.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Russia.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Russia.Width,
                                                               AlriMex.Properties.Resources.Russia.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix3.FlagFilename = "Russia.png";
                // Count is 3. The one-digit block ends here; the next 44 entries all have
                // two-digit prefixes.
                this.Add(cPrefix3);

                // Index 3 opens the two-digit block, ascending from '20' to '98' through index 46.
                // No three-digit prefix here starts with any two-digit one, and no two-digit
                // prefix starts with '1' or '7', so the only nested prefixes in the list are '1'
                // inside the four-digit ones.
                CCountryPrefix cPrefix4 = new CCountryPrefix();
                cPrefix4.CountryName = "Egypt";
                cPrefix4.Prefix = "20";
                cPrefix4.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Egypt.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Egypt.Width,
                                                               AlriMex.Properties.Resources.Egypt.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix4.FlagFilename = "Egypt.png";
                // Count is 4. No three- or four-digit prefix in the list begins with '20', so this
                // prefix matches no longer entry.
                this.Add(cPrefix4);

                // Index 4, prefix '27'. The prefixes skip from '20' to '27'; entries follow value
                // order and do not cover every number.
                CCountryPrefix cPrefix5 = new CCountryPrefix();
                cPrefix5.CountryName = "South Africa";
                cPrefix5.Prefix = "27";
                cPrefix5.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.South_Africa.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.South_Africa.Width,
                                                               AlriMex.Properties.Resources.South_Africa.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix5.FlagFilename = "South_Africa.png";
                // Count is 5; a throw in the Greece block below would leave exactly these five.
                this.Add(cPrefix5);

                // Index 5, prefix '30', the first of a run from '30' to '34' with no gaps.
                CCountryPrefix cPrefix6 = new CCountryPrefix();
                cPrefix6.CountryName = "Greece";
                cPrefix6.Prefix = "30";
                cPrefix6.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Greece.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Greece.Width,
                                                               AlriMex.Properties.Resources.Greece.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix6.FlagFilename = "Greece.png";
                // Count is 6; entries keep their insertion index, so Greece stays at index 5
                // unless the list is changed later.
                this.Add(cPrefix6);

                // Index 6, prefix '31'. The flag comes from the resource of the same name,
                // converted the same way as at the first entry.
                CCountryPrefix cPrefix7 = new CCountryPrefix();
                cPrefix7.CountryName = "Netherlands";
                cPrefix7.Prefix = "31";
                cPrefix7.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Netherlands.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Netherlands.Width,
                                                               AlriMex.Properties.Resources.Netherlands.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix7.FlagFilename = "Netherlands.png";
                // Count is 7; this entry and the one before share no state, each having its own
                // CCountryPrefix object.
                this.Add(cPrefix7);

                // Index 7, prefix '32'. Each block declares its own local, cPrefix8 here, so no
                // block fills another block's object.
                CCountryPrefix cPrefix8 = new CCountryPrefix();
                cPrefix8.CountryName = "Belgium";
                cPrefix8.Prefix = "32";
                cPrefix8.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Belgium.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Belgium.Width,
                                                               AlriMex.Properties.Resources.Belgium.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix8.FlagFilename = "Belgium.png";
                // Count is 8; Belgium sits between Netherlands '31' and France '33', keeping the
                // ascending order.
                this.Add(cPrefix8);

                // Index 8, prefix '33'. This is the first of seven entries named France; the
                // others hold '262' twice, '508', '594', '681' and '687'.
                CCountryPrefix cPrefix9 = new CCountryPrefix();
                cPrefix9.CountryName = "France";
                cPrefix9.Prefix = "33";
                cPrefix9.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.France.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.France.Width,
                                                               AlriMex.Properties.Resources.France.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix9.FlagFilename = "France.png";
                // Count is 9; a lookup by CountryName 'France' that takes the first hit lands
                // here, at prefix '33'.
                this.Add(cPrefix9);

                // Index 9, prefix '34', closing the run '30' to '34'; the next prefix, '36', skips
                // '35'.
                CCountryPrefix cPrefix10 = new CCountryPrefix();
                cPrefix10.CountryName = "Spain";
                cPrefix10.Prefix = "34";
                cPrefix10.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Spain.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Spain.Width,
                                                               AlriMex.Properties.Resources.Spain.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix10.FlagFilename = "Spain.png";
                // Count is 10; the list order so far matches the ascending numeric order of the
                // prefixes.
                this.Add(cPrefix10);

                // Index 10, prefix '36'. Like every entry, it is made by the parameterless
                // CCountryPrefix constructor and filled through property setters.
                CCountryPrefix cPrefix11 = new CCountryPrefix();
                cPrefix11.CountryName = "Hungary";
                cPrefix11.Prefix = "36";
                cPrefix11.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Hungary.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Hungary.Width,
                                                               AlriMex.Properties.Resources.Hungary.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix11.FlagFilename = "Hungary.png";
                // Count is 11; a failure in the Italy block would end the fill with these 11.
                this.Add(cPrefix11);

                // Index 11, prefix '39'. Only two-digit prefixes appear between index 3 and index
                // 46.
                CCountryPrefix cPrefix12 = new CCountryPrefix();
                cPrefix12.CountryName = "Italy";
                cPrefix12.Prefix = "39";
                cPrefix12.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Italy.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Italy.Width,
                                                               AlriMex.Properties.Resources.Italy.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix12.FlagFilename = "Italy.png";
                // Count is 12; Italy is the last entry in the '3x' group.
                this.Add(cPrefix12);

                // Index 12, prefix '40', opening the '4x' group, which holds '40', '41' and '43'
                // to '49', with no '42'.
                CCountryPrefix cPrefix13 = new CCountryPrefix();
                cPrefix13.CountryName = "Romania";
                cPrefix13.Prefix = "40";
                cPrefix13.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Romania.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Romania.Width,
                                                               AlriMex.Properties.Resources.Romania.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix13.FlagFilename = "Romania.png";
                // Count is 13. No longer prefix begins with '40'; the three-digit '42x' entries
                // begin with '42'.
                this.Add(cPrefix13);

                // Index 13, prefix '41'. Text such as '420' starts with '4' and '42' but not with
                // '41', so it does not match this entry.
                CCountryPrefix cPrefix14 = new CCountryPrefix();
                cPrefix14.CountryName = "Switzerland";
                cPrefix14.Prefix = "41";
                cPrefix14.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Switzerland.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Switzerland.Width,
                                                               AlriMex.Properties.Resources.Switzerland.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix14.FlagFilename = "Switzerland.png";
                // Count is 14; the list is created with no starting capacity, so List<T> grows its
                // backing array several times during the fill.
                this.Add(cPrefix14);

                // Index 14, prefix '43'. With no '42' entry, the '42x' entries at indices 134 to
                // 136 overlap no two-digit prefix.
                CCountryPrefix cPrefix15 = new CCountryPrefix();
                cPrefix15.CountryName = "Austria";
                cPrefix15.Prefix = "43";
                cPrefix15.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Austria.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Austria.Width,
                                                               AlriMex.Properties.Resources.Austria.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix15.FlagFilename = "Austria.png";
                // Count is 15; every flag built so far is a separate BitmapSource object.
                this.Add(cPrefix15);

                // Index 15, prefix '44'. The resource property and file name use an underscore
                // where CountryName has a space.
                CCountryPrefix cPrefix16 = new CCountryPrefix();
                cPrefix16.CountryName = "United Kingdom";
                cPrefix16.Prefix = "44";
                cPrefix16.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.United_Kingdom.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.United_Kingdom.Width,
                                                               AlriMex.Properties.Resources.United_Kingdom.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix16.FlagFilename = "United_Kingdom.png";
                // Count is 16; 'United_Kingdom.png' keeps the underscore, matching the resource
                // property name rather than CountryName.
                this.Add(cPrefix16);

                // Index 16, prefix '45'. The flag call reads this resource three times, once for
                // the handle and twice for the size.
                CCountryPrefix cPrefix17 = new CCountryPrefix();
                cPrefix17.CountryName = "Denmark";
                cPrefix17.Prefix = "45";
                cPrefix17.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Denmark.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Denmark.Width,
                                                               AlriMex.Properties.Resources.Denmark.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix17.FlagFilename = "Denmark.png";
                // Count is 17; Denmark, Sweden and Norway follow in prefix order '45', '46', '47'.
                this.Add(cPrefix17);

                // Index 17, prefix '46'. FlagFilename adds '.png' to the resource name; no code
                // here opens that file.
                CCountryPrefix cPrefix18 = new CCountryPrefix();
                cPrefix18.CountryName = "Sweden";
                cPrefix18.Prefix = "46";
                cPrefix18.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Sweden.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Sweden.Width,
                                                               AlriMex.Properties.Resources.Sweden.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix18.FlagFilename = "Sweden.png";
                // Count is 18; the fill has no early exit, so every later block still runs unless
                // something throws.
                this.Add(cPrefix18);

                // Index 18, prefix '47'. Prefix is a string, so ordinal string order and numeric
                // order agree only while prefix lengths match.
                CCountryPrefix cPrefix19 = new CCountryPrefix();
                cPrefix19.CountryName = "Norway";
                cPrefix19.Prefix = "47";
                cPrefix19.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Norway.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Norway.Width,
                                                               AlriMex.Properties.Resources.Norway.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix19.FlagFilename = "Norway.png";
                // Count is 19; two entries remain in the '4x' group.
                this.Add(cPrefix19);

                // Index 19, prefix '48'. The flag conversion returns before FlagFilename is set,
                // so an entry whose flag fails never gets its file name.
                CCountryPrefix cPrefix20 = new CCountryPrefix();
                cPrefix20.CountryName = "Poland";
                cPrefix20.Prefix = "48";
                cPrefix20.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Poland.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Poland.Width,
                                                               AlriMex.Properties.Resources.Poland.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix20.FlagFilename = "Poland.png";
                // Count is 20; a throw in the Germany block below would leave exactly these 20.
                this.Add(cPrefix20);

                // Index 20, prefix '49', the last of the '4x' group; the next prefix, '51', skips
                // '50'.
                CCountryPrefix cPrefix21 = new CCountryPrefix();
                cPrefix21.CountryName = "Germany";
                cPrefix21.Prefix = "49";
                cPrefix21.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Germany.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Germany.Width,
                                                               AlriMex.Properties.Resources.Germany.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix21.FlagFilename = "Germany.png";
                // Count is 21. No three-digit prefix begins with '49', so this entry overlaps
                // none.
                this.Add(cPrefix21);

                // Index 21, prefix '51', opening the run '51' to '58'. The three-digit '50x'
                // entries at indices 137 to 146 start with '50', which no two-digit entry holds.
                CCountryPrefix cPrefix22 = new CCountryPrefix();
                cPrefix22.CountryName = "Peru";
                cPrefix22.Prefix = "51";
                cPrefix22.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Peru.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Peru.Width,
                                                               AlriMex.Properties.Resources.Peru.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix22.FlagFilename = "Peru.png";
                // Count is 22; Peru's flag is its own resource, unlike the France entries, which
                // share one.
                this.Add(cPrefix22);

                // Index 22, prefix '52'. The local name carries the entry's position, cPrefix23
                // for the 23rd entry.
                CCountryPrefix cPrefix23 = new CCountryPrefix();
                cPrefix23.CountryName = "Mexico";
                cPrefix23.Prefix = "52";
                cPrefix23.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Mexico.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Mexico.Width,
                                                               AlriMex.Properties.Resources.Mexico.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix23.FlagFilename = "Mexico.png";
                // Count is 23; Mexico sits at index 22, where index-based access finds it.
                this.Add(cPrefix23);

                // Index 23, prefix '53'; the '5x' run continues without a gap up to '58'.
                CCountryPrefix cPrefix24 = new CCountryPrefix();
                cPrefix24.CountryName = "Cuba";
                cPrefix24.Prefix = "53";
                cPrefix24.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Cuba.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Cuba.Width,
                                                               AlriMex.Properties.Resources.Cuba.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix24.FlagFilename = "Cuba.png";
                // Count is 24; this block's GDI handle is already deleted by the time this Add
                // runs.
                this.Add(cPrefix24);

                // Index 24, prefix '54'. CountryName is a display string; nothing here checks it
                // against Prefix or FlagFilename.
                CCountryPrefix cPrefix25 = new CCountryPrefix();
                cPrefix25.CountryName = "Argentina";
                cPrefix25.Prefix = "54";
                cPrefix25.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Argentina.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Argentina.Width,
                                                               AlriMex.Properties.Resources.Argentina.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix25.FlagFilename = "Argentina.png";
                // Count is 25; the constructor does no sorting, so this position comes only from
                // block order.
                this.Add(cPrefix25);

                // Index 25, prefix '55'. As in every block, errors are not caught here; only the
                // outer catch handles them.
                CCountryPrefix cPrefix26 = new CCountryPrefix();
                cPrefix26.CountryName = "Brazil";
                cPrefix26.Prefix = "55";
                cPrefix26.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Brazil.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Brazil.Width,
                                                               AlriMex.Properties.Resources.Brazil.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix26.FlagFilename = "Brazil.png";
                // Count is 26; Brazil is added before Chile, matching '55' before '56'.
                this.Add(cPrefix26);

                // Index 26, prefix '56'. Four properties are set per entry: CountryName, Prefix,
                // Flag and FlagFilename.
                CCountryPrefix cPrefix27 = new CCountryPrefix();
                cPrefix27.CountryName = "Chile";
                cPrefix27.Prefix = "56";
                cPrefix27.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Chile.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Chile.Width,
                                                               AlriMex.Properties.Resources.Chile.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix27.FlagFilename = "Chile.png";
                // Count is 27; two entries remain in the '5x' run.
                this.Add(cPrefix27);

                // Index 27, prefix '57'. Changing a prefix here does not move the entry; its place
                // stays fixed by block order.
                CCountryPrefix cPrefix28 = new CCountryPrefix();
                cPrefix28.CountryName = "Colombia";
                cPrefix28.Prefix = "57";
                cPrefix28.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Colombia.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Colombia.Width,
                                                               AlriMex.Properties.Resources.Colombia.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix28.FlagFilename = "Colombia.png";
                // Count is 28; a new block keeps the length-then-value order only if it is placed
                // by its prefix.
                this.Add(cPrefix28);

                // Index 28, prefix '58', closing the '5x' two-digit run. '59' is unused, and the
                // '59x' three-digit entries start at index 147.
                CCountryPrefix cPrefix29 = new CCountryPrefix();
                cPrefix29.CountryName = "Venezuela";
                cPrefix29.Prefix = "58";
                cPrefix29.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Venezuela.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Venezuela.Width,
                                                               AlriMex.Properties.Resources.Venezuela.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix29.FlagFilename = "Venezuela.png";
                // Count is 29; the next block jumps to '60'.
                this.Add(cPrefix29);

                // Index 29, prefix '60', opening the run '60' to '66'.
                CCountryPrefix cPrefix30 = new CCountryPrefix();
                cPrefix30.CountryName = "Malaysia";
                cPrefix30.Prefix = "60";
                cPrefix30.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Malaysia.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Malaysia.Width,
                                                               AlriMex.Properties.Resources.Malaysia.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix30.FlagFilename = "Malaysia.png";
                // Count is 30. No longer prefix in the list begins with '60'.
                this.Add(cPrefix30);

                // Index 30, prefix '61'. The flag uses the Australia resource, which no other
                // entry shares.
                CCountryPrefix cPrefix31 = new CCountryPrefix();
                cPrefix31.CountryName = "Australia";
                cPrefix31.Prefix = "61";
                cPrefix31.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Australia.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Australia.Width,
                                                               AlriMex.Properties.Resources.Australia.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix31.FlagFilename = "Australia.png";
                // Count is 31; 28 of the 44 two-digit entries are now in place.
                this.Add(cPrefix31);

                // Index 31, prefix '62'. A failure while reading this resource skips Indonesia and
                // every entry after it.
                CCountryPrefix cPrefix32 = new CCountryPrefix();
                cPrefix32.CountryName = "Indonesia";
                cPrefix32.Prefix = "62";
                cPrefix32.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Indonesia.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Indonesia.Width,
                                                               AlriMex.Properties.Resources.Indonesia.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix32.FlagFilename = "Indonesia.png";
                // Count is 32; a throw in the Philippines block would leave these 32.
                this.Add(cPrefix32);

                // Index 32, prefix '63'; nothing else in the list starts with '63'.
                CCountryPrefix cPrefix33 = new CCountryPrefix();
                cPrefix33.CountryName = "Philippines";
                cPrefix33.Prefix = "63";
                cPrefix33.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Philippines.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Philippines.Width,
                                                               AlriMex.Properties.Resources.Philippines.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix33.FlagFilename = "Philippines.png";
                // Count is 33; the run from '60' now has four entries.
                this.Add(cPrefix33);

                // Index 33, prefix '64'. CountryName has a space; the resource and file name have
                // an underscore.
                CCountryPrefix cPrefix34 = new CCountryPrefix();
                cPrefix34.CountryName = "New Zealand";
                cPrefix34.Prefix = "64";
                cPrefix34.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.New_Zealand.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.New_Zealand.Width,
                                                               AlriMex.Properties.Resources.New_Zealand.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix34.FlagFilename = "New_Zealand.png";
                // Count is 34; 'New_Zealand.png' follows the underscore form of the resource name.
                this.Add(cPrefix34);

                // Index 34, prefix '65'. As elsewhere, the local is declared and used only within
                // this block.
                CCountryPrefix cPrefix35 = new CCountryPrefix();
                cPrefix35.CountryName = "Singapore";
                cPrefix35.Prefix = "65";
                cPrefix35.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Singapore.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Singapore.Width,
                                                               AlriMex.Properties.Resources.Singapore.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix35.FlagFilename = "Singapore.png";
                // Count is 35; one entry remains in the '6x' run.
                this.Add(cPrefix35);

                // Index 35, prefix '66', the last of the '6x' run; the next entry jumps to '81',
                // skipping '67' to '80'.
                CCountryPrefix cPrefix36 = new CCountryPrefix();
                cPrefix36.CountryName = "Thailand";
                cPrefix36.Prefix = "66";
                cPrefix36.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Thailand.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Thailand.Width,
                                                               AlriMex.Properties.Resources.Thailand.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix36.FlagFilename = "Thailand.png";
                // Count is 36. The later '67x', '68x' and '69x' entries begin with digits that no
                // two-digit entry holds.
                this.Add(cPrefix36);

                // Index 36, prefix '81', opening the '8x' group of '81', '82', '84' and '86'.
                CCountryPrefix cPrefix37 = new CCountryPrefix();
                cPrefix37.CountryName = "Japan";
                cPrefix37.Prefix = "81";
                cPrefix37.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Japan.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Japan.Width,
                                                               AlriMex.Properties.Resources.Japan.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix37.FlagFilename = "Japan.png";
                // Count is 37; three more '8x' entries follow.
                this.Add(cPrefix37);

                // Index 37, prefix '82'. 'South_Korea' is the resource and file form of
                // CountryName 'South Korea'.
                CCountryPrefix cPrefix38 = new CCountryPrefix();
                cPrefix38.CountryName = "South Korea";
                cPrefix38.Prefix = "82";
                cPrefix38.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.South_Korea.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.South_Korea.Width,
                                                               AlriMex.Properties.Resources.South_Korea.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix38.FlagFilename = "South_Korea.png";
                // Count is 38; the later '850' entry shares only the leading '8' with this prefix.
                this.Add(cPrefix38);

                // Index 38, prefix '84'; '83' is skipped.
                CCountryPrefix cPrefix39 = new CCountryPrefix();
                cPrefix39.CountryName = "Vietnam";
                cPrefix39.Prefix = "84";
                cPrefix39.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Vietnam.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Vietnam.Width,
                                                               AlriMex.Properties.Resources.Vietnam.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix39.FlagFilename = "Vietnam.png";
                // Count is 39; the '85x' entries at indices 178 to 182 start with '85', not '84'.
                this.Add(cPrefix39);

                // Index 39, prefix '86', the last of the '8x' group.
                CCountryPrefix cPrefix40 = new CCountryPrefix();
                cPrefix40.CountryName = "Republic of China";
                cPrefix40.Prefix = "86";
                cPrefix40.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Republic_of_China.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Republic_of_China.Width,
                                                               AlriMex.Properties.Resources.Republic_of_China.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix40.FlagFilename = "Republic_of_China.png";
                // Count is 40. No three-digit prefix begins with '86'; the '880' entry at index
                // 183 differs in the second digit.
                this.Add(cPrefix40);

                // Index 40, prefix '90', opening the run '90' to '95'.
                CCountryPrefix cPrefix41 = new CCountryPrefix();
                cPrefix41.CountryName = "Turkey";
                cPrefix41.Prefix = "90";
                cPrefix41.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Turkey.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Turkey.Width,
                                                               AlriMex.Properties.Resources.Turkey.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix41.FlagFilename = "Turkey.png";
                // Count is 41; the '9x' entries continue up to '98', the last two-digit prefix.
                this.Add(cPrefix41);

                // Index 41, prefix '91'. This flag, like all of them, is converted synchronously
                // inside the constructor.
                CCountryPrefix cPrefix42 = new CCountryPrefix();
                cPrefix42.CountryName = "India";
                cPrefix42.Prefix = "91";
                cPrefix42.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.India.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.India.Width,
                                                               AlriMex.Properties.Resources.India.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix42.FlagFilename = "India.png";
                // Count is 42; a throw in the Pakistan block would keep these 42.
                this.Add(cPrefix42);

                // Index 42, prefix '92'. Two-digit prefixes rise by one here, from '90' to '95'.
                CCountryPrefix cPrefix43 = new CCountryPrefix();
                cPrefix43.CountryName = "Pakistan";
                cPrefix43.Prefix = "92";
                cPrefix43.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Pakistan.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Pakistan.Width,
                                                               AlriMex.Properties.Resources.Pakistan.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix43.FlagFilename = "Pakistan.png";
                // Count is 43; no later entry begins with '92'.
                this.Add(cPrefix43);

                // Index 43, prefix '93'. The Afghanistan resource is read for the handle, then for
                // Width and Height.
                CCountryPrefix cPrefix44 = new CCountryPrefix();
                cPrefix44.CountryName = "Afghanistan";
                cPrefix44.Prefix = "93";
                cPrefix44.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Afghanistan.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Afghanistan.Width,
                                                               AlriMex.Properties.Resources.Afghanistan.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix44.FlagFilename = "Afghanistan.png";
                // Count is 44; three two-digit entries remain.
                this.Add(cPrefix44);

                // Index 44, prefix '94'. CountryName 'Sri Lanka' maps to the resource and file
                // form 'Sri_Lanka'.
                CCountryPrefix cPrefix45 = new CCountryPrefix();
                cPrefix45.CountryName = "Sri Lanka";
                cPrefix45.Prefix = "94";
                cPrefix45.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Sri_Lanka.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Sri_Lanka.Width,
                                                               AlriMex.Properties.Resources.Sri_Lanka.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix45.FlagFilename = "Sri_Lanka.png";
                // Count is 45; a failure in the Myanmar block would keep these 45.
                this.Add(cPrefix45);

                // Index 45, prefix '95'; the next entry skips '96' and '97'.
                CCountryPrefix cPrefix46 = new CCountryPrefix();
                cPrefix46.CountryName = "Myanmar";
                cPrefix46.Prefix = "95";
                cPrefix46.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Myanmar.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Myanmar.Width,
                                                               AlriMex.Properties.Resources.Myanmar.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix46.FlagFilename = "Myanmar.png";
                // Count is 46; the '96x' and '97x' three-digit entries later begin with digits no
                // two-digit entry holds.
                this.Add(cPrefix46);

                // Index 46, prefix '98', the last two-digit entry.
                CCountryPrefix cPrefix47 = new CCountryPrefix();
                cPrefix47.CountryName = "Iran";
                cPrefix47.Prefix = "98";
                cPrefix47.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Iran.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Iran.Width,
                                                               AlriMex.Properties.Resources.Iran.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix47.FlagFilename = "Iran.png";
                // Count is 47, closing the two-digit block that spans indices 3 to 46.
                this.Add(cPrefix47);

                // Index 47 opens the three-digit block, which runs from '211' to '998' through
                // index 206 and holds 160 entries.
                CCountryPrefix cPrefix48 = new CCountryPrefix();
                cPrefix48.CountryName = "South Sudan";
                cPrefix48.Prefix = "211";
                cPrefix48.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.South_Sudan.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.South_Sudan.Width,
                                                               AlriMex.Properties.Resources.South_Sudan.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix48.FlagFilename = "South_Sudan.png";
                // Count is 48. 'South_Sudan.png' follows the underscore form of the resource name.
                this.Add(cPrefix48);

                // Index 48, prefix '212'. The '21x' entries use '211', '212', '213', '216' and
                // '218'.
                CCountryPrefix cPrefix49 = new CCountryPrefix();
                cPrefix49.CountryName = "Morocco";
                cPrefix49.Prefix = "212";
                cPrefix49.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Morocco.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Morocco.Width,
                                                               AlriMex.Properties.Resources.Morocco.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix49.FlagFilename = "Morocco.png";
                // Count is 49; Morocco follows South Sudan by prefix value, '212' after '211'.
                this.Add(cPrefix49);

                // Index 49, prefix '213'.  A throw here would leave the first 49 entries, the last
                // being Morocco.
                CCountryPrefix cPrefix50 = new CCountryPrefix();
                cPrefix50.CountryName = "Algeria";
                cPrefix50.Prefix = "213";
                cPrefix50.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Algeria.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Algeria.Width,
                                                               AlriMex.Properties.Resources.Algeria.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix50.FlagFilename = "Algeria.png";
                // Count is 50; the next prefix skips '214' and '215'.
                this.Add(cPrefix50);

                // Index 50, prefix '216'.
                CCountryPrefix cPrefix51 = new CCountryPrefix();
                cPrefix51.CountryName = "Tunisia";
                cPrefix51.Prefix = "216";
                cPrefix51.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Tunisia.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Tunisia.Width,
                                                               AlriMex.Properties.Resources.Tunisia.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix51.FlagFilename = "Tunisia.png";
                // Count is 51; Tunisia's flag is its own resource.
                this.Add(cPrefix51);

                // Index 51, prefix '218', the last of the '21x' entries.
                CCountryPrefix cPrefix52 = new CCountryPrefix();
                cPrefix52.CountryName = "Libya";
                cPrefix52.Prefix = "218";
                cPrefix52.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Libya.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Libya.Width,
                                                               AlriMex.Properties.Resources.Libya.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix52.FlagFilename = "Libya.png";
                // Count is 52; the '22x' run that follows has no gaps from '220' to '229'.
                this.Add(cPrefix52);

                // Index 52, prefix '220', opening the '22x' run.
                CCountryPrefix cPrefix53 = new CCountryPrefix();
                cPrefix53.CountryName = "Gambia";
                cPrefix53.Prefix = "220";
                cPrefix53.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Gambia.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Gambia.Width,
                                                               AlriMex.Properties.Resources.Gambia.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix53.FlagFilename = "Gambia.png";
                // Count is 53; nine more '22x' entries follow.
                this.Add(cPrefix53);

                // Index 53, prefix '221'.
                CCountryPrefix cPrefix54 = new CCountryPrefix();
                cPrefix54.CountryName = "Senegal";
                cPrefix54.Prefix = "221";
                cPrefix54.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Senegal.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Senegal.Width,
                                                               AlriMex.Properties.Resources.Senegal.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix54.FlagFilename = "Senegal.png";
                // Count is 54; a failure in the Mauritania block would leave these 54.
                this.Add(cPrefix54);

                // Index 54, prefix '222'.
                CCountryPrefix cPrefix55 = new CCountryPrefix();
                cPrefix55.CountryName = "Mauritania";
                cPrefix55.Prefix = "222";
                cPrefix55.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Mauritania.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Mauritania.Width,
                                                               AlriMex.Properties.Resources.Mauritania.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix55.FlagFilename = "Mauritania.png";
                // Count is 55; the '22x' run now has three entries.
                this.Add(cPrefix55);

                // Index 55, prefix '223'.
                CCountryPrefix cPrefix56 = new CCountryPrefix();
                cPrefix56.CountryName = "Mali";
                cPrefix56.Prefix = "223";
                cPrefix56.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Mali.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Mali.Width,
                                                               AlriMex.Properties.Resources.Mali.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix56.FlagFilename = "Mali.png";
                // Count is 56; Mali's resource name and file name are both 'Mali'.
                this.Add(cPrefix56);

                // Index 56, prefix '224'. CountryName 'Guinea' is also the start of
                // 'Guinea-Bissau' and 'Equatorial Guinea'; a contains or starts-with search on
                // names matches more than this entry.
                CCountryPrefix cPrefix57 = new CCountryPrefix();
                cPrefix57.CountryName = "Guinea";
                cPrefix57.Prefix = "224";
                cPrefix57.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Guinea.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Guinea.Width,
                                                               AlriMex.Properties.Resources.Guinea.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix57.FlagFilename = "Guinea.png";
                // Count is 57; the two other names containing 'Guinea' come later, at indices 72
                // and 77.
                this.Add(cPrefix57);

                // Index 57, prefix '225'. CountryName keeps the apostrophe; the resource and file
                // name use 'Cote_d_Ivoire', with underscores for both the space and the
                // apostrophe.
                CCountryPrefix cPrefix58 = new CCountryPrefix();
                cPrefix58.CountryName = "Cote d'Ivoire";
                cPrefix58.Prefix = "225";
                cPrefix58.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Cote_d_Ivoire.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Cote_d_Ivoire.Width,
                                                               AlriMex.Properties.Resources.Cote_d_Ivoire.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix58.FlagFilename = "Cote_d_Ivoire.png";
                // Count is 58; 'Cote_d_Ivoire.png' has no apostrophe.
                this.Add(cPrefix58);

                // Index 58, prefix '226'.
                CCountryPrefix cPrefix59 = new CCountryPrefix();
                cPrefix59.CountryName = "Burkina Faso";
                cPrefix59.Prefix = "226";
                cPrefix59.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Burkina_Faso.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Burkina_Faso.Width,
                                                               AlriMex.Properties.Resources.Burkina_Faso.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix59.FlagFilename = "Burkina_Faso.png";
                // Count is 59; 'Burkina_Faso.png' matches the resource name 'Burkina_Faso'.
                this.Add(cPrefix59);

                // Index 59, prefix '227'. CountryName 'Niger' is also the start of 'Nigeria' at
                // index 66, so a name search by prefix matches both.
                CCountryPrefix cPrefix60 = new CCountryPrefix();
                cPrefix60.CountryName = "Niger";
                cPrefix60.Prefix = "227";
                cPrefix60.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Niger.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Niger.Width,
                                                               AlriMex.Properties.Resources.Niger.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix60.FlagFilename = "Niger.png";
                // Count is 60; two '22x' entries remain.
                this.Add(cPrefix60);

                // Index 60, prefix '228'.
                CCountryPrefix cPrefix61 = new CCountryPrefix();
                cPrefix61.CountryName = "Togo";
                cPrefix61.Prefix = "228";
                cPrefix61.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Togo.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Togo.Width,
                                                               AlriMex.Properties.Resources.Togo.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix61.FlagFilename = "Togo.png";
                // Count is 61; a failure in the Benin block would leave these 61.
                this.Add(cPrefix61);

                // Index 61, prefix '229', closing the '22x' run.
                CCountryPrefix cPrefix62 = new CCountryPrefix();
                cPrefix62.CountryName = "Benin";
                cPrefix62.Prefix = "229";
                cPrefix62.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Benin.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Benin.Width,
                                                               AlriMex.Properties.Resources.Benin.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix62.FlagFilename = "Benin.png";
                // Count is 62; the '23x' run that follows has no gaps from '230' to '239'.
                this.Add(cPrefix62);

                // Index 62, prefix '230', opening the '23x' run.
                CCountryPrefix cPrefix63 = new CCountryPrefix();
                cPrefix63.CountryName = "Mauritius";
                cPrefix63.Prefix = "230";
                cPrefix63.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Mauritius.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Mauritius.Width,
                                                               AlriMex.Properties.Resources.Mauritius.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix63.FlagFilename = "Mauritius.png";
                // Count is 63; nine more '23x' entries follow.
                this.Add(cPrefix63);

                // Index 63, prefix '231'.
                CCountryPrefix cPrefix64 = new CCountryPrefix();
                cPrefix64.CountryName = "Liberia";
                cPrefix64.Prefix = "231";
                cPrefix64.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Liberia.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Liberia.Width,
                                                               AlriMex.Properties.Resources.Liberia.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix64.FlagFilename = "Liberia.png";
                // Count is 64; Liberia's resource and file name match CountryName exactly.
                this.Add(cPrefix64);

                // Index 64, prefix '232'. 'Sierra_Leone' is the resource and file form of 'Sierra
                // Leone'.
                CCountryPrefix cPrefix65 = new CCountryPrefix();
                cPrefix65.CountryName = "Sierra Leone";
                cPrefix65.Prefix = "232";
                cPrefix65.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Sierra_Leone.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Sierra_Leone.Width,
                                                               AlriMex.Properties.Resources.Sierra_Leone.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix65.FlagFilename = "Sierra_Leone.png";
                // Count is 65; a throw in the Ghana block would keep these 65.
                this.Add(cPrefix65);

                // Index 65, prefix '233'.
                CCountryPrefix cPrefix66 = new CCountryPrefix();
                cPrefix66.CountryName = "Ghana";
                cPrefix66.Prefix = "233";
                cPrefix66.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Ghana.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Ghana.Width,
                                                               AlriMex.Properties.Resources.Ghana.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix66.FlagFilename = "Ghana.png";
                // Count is 66; the '23x' run now has four entries.
                this.Add(cPrefix66);

                // Index 66, prefix '234'. CountryName 'Nigeria' starts with 'Niger', the name at
                // index 59.
                CCountryPrefix cPrefix67 = new CCountryPrefix();
                cPrefix67.CountryName = "Nigeria";
                cPrefix67.Prefix = "234";
                cPrefix67.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Nigeria.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Nigeria.Width,
                                                               AlriMex.Properties.Resources.Nigeria.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix67.FlagFilename = "Nigeria.png";
                // Count is 67; name-based matching needs an exact comparison to tell Niger and
                // Nigeria apart.
                this.Add(cPrefix67);

                // Index 67, prefix '235'.
                CCountryPrefix cPrefix68 = new CCountryPrefix();
                cPrefix68.CountryName = "Chad";
                cPrefix68.Prefix = "235";
                cPrefix68.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Chad.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Chad.Width,
                                                               AlriMex.Properties.Resources.Chad.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix68.FlagFilename = "Chad.png";
                // Count is 68; Chad's flag resource is used only by this entry.
                this.Add(cPrefix68);

                // Index 68, prefix '236'. The resource name 'Central_African_Republic' replaces
                // each space in CountryName with an underscore.
                CCountryPrefix cPrefix69 = new CCountryPrefix();
                cPrefix69.CountryName = "Central African Republic";
                cPrefix69.Prefix = "236";
                cPrefix69.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Central_African_Republic.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Central_African_Republic.Width,
                                                               AlriMex.Properties.Resources.Central_African_Republic.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix69.FlagFilename = "Central_African_Republic.png";
                // Count is 69; 'Central_African_Republic.png' follows the same underscore form.
                this.Add(cPrefix69);

                // Index 69, prefix '237'.
                CCountryPrefix cPrefix70 = new CCountryPrefix();
                cPrefix70.CountryName = "Cameroon";
                cPrefix70.Prefix = "237";
                cPrefix70.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Cameroon.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Cameroon.Width,
                                                               AlriMex.Properties.Resources.Cameroon.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix70.FlagFilename = "Cameroon.png";
                // Count is 70; a failure in the Cape Verde block would leave these 70.
                this.Add(cPrefix70);

                // Index 70, prefix '238'. 'Cape_Verde' is the resource and file form of 'Cape
                // Verde'.
                CCountryPrefix cPrefix71 = new CCountryPrefix();
                cPrefix71.CountryName = "Cape Verde";
                cPrefix71.Prefix = "238";
                cPrefix71.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Cape_Verde.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Cape_Verde.Width,
                                                               AlriMex.Properties.Resources.Cape_Verde.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix71.FlagFilename = "Cape_Verde.png";
                // Count is 71; one '23x' entry remains.
                this.Add(cPrefix71);

                // Index 71, prefix '239', closing the '23x' run. The resource name
                // 'Sao_Tome_and_Principe' joins four words with underscores.
                CCountryPrefix cPrefix72 = new CCountryPrefix();
                cPrefix72.CountryName = "Sao Tome and Principe";
                cPrefix72.Prefix = "239";
                cPrefix72.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Sao_Tome_and_Principe.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Sao_Tome_and_Principe.Width,
                                                               AlriMex.Properties.Resources.Sao_Tome_and_Principe.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix72.FlagFilename = "Sao_Tome_and_Principe.png";
                // Count is 72; the '24x' run that follows has no gaps from '240' to '249'.
                this.Add(cPrefix72);

                // Index 72, prefix '240', opening the '24x' run. CountryName 'Equatorial Guinea'
                // contains 'Guinea', the name at index 56.
                CCountryPrefix cPrefix73 = new CCountryPrefix();
                cPrefix73.CountryName = "Equatorial Guinea";
                cPrefix73.Prefix = "240";
                cPrefix73.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Equatorial_Guinea.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Equatorial_Guinea.Width,
                                                               AlriMex.Properties.Resources.Equatorial_Guinea.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix73.FlagFilename = "Equatorial_Guinea.png";
                // Count is 73; 'Equatorial_Guinea.png' follows the underscore form.
                this.Add(cPrefix73);

                // Index 73, prefix '241'.
                CCountryPrefix cPrefix74 = new CCountryPrefix();
                cPrefix74.CountryName = "Gabon";
                cPrefix74.Prefix = "241";
                cPrefix74.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Gabon.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Gabon.Width,
                                                               AlriMex.Properties.Resources.Gabon.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix74.FlagFilename = "Gabon.png";
                // Count is 74; Gabon's flag is its own resource.
                this.Add(cPrefix74);

                // Index 74, prefix '242'. 'Republic of the Congo' is contained in 'Democratic
                // Republic of the Congo', the next entry's name.
                CCountryPrefix cPrefix75 = new CCountryPrefix();
                cPrefix75.CountryName = "Republic of the Congo";
                cPrefix75.Prefix = "242";
                cPrefix75.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Republic_of_the_Congo.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Republic_of_the_Congo.Width,
                                                               AlriMex.Properties.Resources.Republic_of_the_Congo.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix75.FlagFilename = "Republic_of_the_Congo.png";
                // Count is 75; a contains search for this name matches both this entry and the
                // next.
                this.Add(cPrefix75);

                // Index 75, prefix '243'. The longest CountryName in this block, joined by
                // underscores in the resource and file name.
                CCountryPrefix cPrefix76 = new CCountryPrefix();
                cPrefix76.CountryName = "Democratic Republic of the Congo";
                cPrefix76.Prefix = "243";
                cPrefix76.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Democratic_Republic_of_the_Congo.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Democratic_Republic_of_the_Congo.Width,
                                                               AlriMex.Properties.Resources.Democratic_Republic_of_the_Congo.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix76.FlagFilename = "Democratic_Republic_of_the_Congo.png";
                // Count is 76; a failure in the Angola block would keep these 76.
                this.Add(cPrefix76);

                // Index 76, prefix '244'.
                CCountryPrefix cPrefix77 = new CCountryPrefix();
                cPrefix77.CountryName = "Angola";
                cPrefix77.Prefix = "244";
                cPrefix77.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Angola.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Angola.Width,
                                                               AlriMex.Properties.Resources.Angola.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix77.FlagFilename = "Angola.png";
                // Count is 77; five '24x' entries remain.
                this.Add(cPrefix77);

                // Index 77, prefix '245'. The resource property is Guinea_Bissau, with an
                // underscore where CountryName has a hyphen.
                CCountryPrefix cPrefix78 = new CCountryPrefix();
                cPrefix78.CountryName = "Guinea-Bissau";
                cPrefix78.Prefix = "245";
                cPrefix78.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Guinea_Bissau.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Guinea_Bissau.Width,
                                                               AlriMex.Properties.Resources.Guinea_Bissau.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                // The file name keeps the hyphen, 'Guinea-Bissau.png', so it is the one entry
                // whose FlagFilename is not the resource property name plus '.png'.
                cPrefix78.FlagFilename = "Guinea-Bissau.png";
                // Count is 78; code that turns FlagFilename into a resource name by swapping the
                // suffix would not find 'Guinea-Bissau'.
                this.Add(cPrefix78);

                // Index 78, prefix '246'. The resource name 'British_Indian_Ocean_Territory'
                // replaces each space with an underscore.
                CCountryPrefix cPrefix79 = new CCountryPrefix();
                cPrefix79.CountryName = "British Indian Ocean Territory";
                cPrefix79.Prefix = "246";
                cPrefix79.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.British_Indian_Ocean_Territory.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.British_Indian_Ocean_Territory.Width,
                                                               AlriMex.Properties.Resources.British_Indian_Ocean_Territory.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix79.FlagFilename = "British_Indian_Ocean_Territory.png";
                // Count is 79; the file name follows the same underscore form.
                this.Add(cPrefix79);

                // Index 79, prefix '247'. This is the first of two entries named 'Saint Helena';
                // the other, at index 102, holds '290'.
                CCountryPrefix cPrefix80 = new CCountryPrefix();
                cPrefix80.CountryName = "Saint Helena";
                cPrefix80.Prefix = "247";
                cPrefix80.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Saint_Helena.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Saint_Helena.Width,
                                                               AlriMex.Properties.Resources.Saint_Helena.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix80.FlagFilename = "Saint_Helena.png";
                // Count is 80; a lookup by CountryName 'Saint Helena' that takes the first hit
                // lands here.
                this.Add(cPrefix80);

                // Index 80, prefix '248'.
                CCountryPrefix cPrefix81 = new CCountryPrefix();
                cPrefix81.CountryName = "Seychelles";
                cPrefix81.Prefix = "248";
                cPrefix81.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Seychelles.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Seychelles.Width,
                                                               AlriMex.Properties.Resources.Seychelles.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix81.FlagFilename = "Seychelles.png";
                // Count is 81; a failure in the Sudan block would leave these 81.
                this.Add(cPrefix81);

                // Index 81, prefix '249', closing the '24x' run. 'Sudan' is also the end of 'South
                // Sudan' at index 47, so a contains search on names matches both.
                CCountryPrefix cPrefix82 = new CCountryPrefix();
                cPrefix82.CountryName = "Sudan";
                cPrefix82.Prefix = "249";
                cPrefix82.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Sudan.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Sudan.Width,
                                                               AlriMex.Properties.Resources.Sudan.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix82.FlagFilename = "Sudan.png";
                // Count is 82; the '25x' run that follows goes from '250' to '258'.
                this.Add(cPrefix82);

                // Index 82, prefix '250', opening the '25x' run.
                CCountryPrefix cPrefix83 = new CCountryPrefix();
                cPrefix83.CountryName = "Rwanda";
                cPrefix83.Prefix = "250";
                cPrefix83.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Rwanda.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Rwanda.Width,
                                                               AlriMex.Properties.Resources.Rwanda.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix83.FlagFilename = "Rwanda.png";
                // Count is 83; eight more '25x' entries follow.
                this.Add(cPrefix83);

                // Index 83, prefix '251'.
                CCountryPrefix cPrefix84 = new CCountryPrefix();
                cPrefix84.CountryName = "Ethiopia";
                cPrefix84.Prefix = "251";
                cPrefix84.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Ethiopia.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Ethiopia.Width,
                                                               AlriMex.Properties.Resources.Ethiopia.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix84.FlagFilename = "Ethiopia.png";
                // Count is 84; Ethiopia's resource and file name match CountryName exactly.
                this.Add(cPrefix84);

                // Index 84, prefix '252'.
                CCountryPrefix cPrefix85 = new CCountryPrefix();
                cPrefix85.CountryName = "Somalia";
                cPrefix85.Prefix = "252";
                cPrefix85.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Somalia.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Somalia.Width,
                                                               AlriMex.Properties.Resources.Somalia.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix85.FlagFilename = "Somalia.png";
                // Count is 85; a throw in the Djibouti block would keep these 85.
                this.Add(cPrefix85);

                // Index 85, prefix '253'.
                CCountryPrefix cPrefix86 = new CCountryPrefix();
                cPrefix86.CountryName = "Djibouti";
                cPrefix86.Prefix = "253";
                cPrefix86.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Djibouti.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Djibouti.Width,
                                                               AlriMex.Properties.Resources.Djibouti.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix86.FlagFilename = "Djibouti.png";
                // Count is 86; the '25x' run now has four entries.
                this.Add(cPrefix86);

                // Index 86, prefix '254'.
                CCountryPrefix cPrefix87 = new CCountryPrefix();
                cPrefix87.CountryName = "Kenya";
                cPrefix87.Prefix = "254";
                cPrefix87.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Kenya.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Kenya.Width,
                                                               AlriMex.Properties.Resources.Kenya.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix87.FlagFilename = "Kenya.png";
                // Count is 87; the Kenya resource serves only this entry.
                this.Add(cPrefix87);

                // Index 87, prefix '255'.
                CCountryPrefix cPrefix88 = new CCountryPrefix();
                cPrefix88.CountryName = "Tanzania";
                cPrefix88.Prefix = "255";
                cPrefix88.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Tanzania.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Tanzania.Width,
                                                               AlriMex.Properties.Resources.Tanzania.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix88.FlagFilename = "Tanzania.png";
                // Count is 88; a failure in the Uganda block would leave these 88.
                this.Add(cPrefix88);

                // Index 88, prefix '256'.
                CCountryPrefix cPrefix89 = new CCountryPrefix();
                cPrefix89.CountryName = "Uganda";
                cPrefix89.Prefix = "256";
                cPrefix89.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Uganda.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Uganda.Width,
                                                               AlriMex.Properties.Resources.Uganda.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix89.FlagFilename = "Uganda.png";
                // Count is 89; two '25x' entries remain.
                this.Add(cPrefix89);

                // Index 89, prefix '257'.
                CCountryPrefix cPrefix90 = new CCountryPrefix();
                cPrefix90.CountryName = "Burundi";
                cPrefix90.Prefix = "257";
                cPrefix90.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Burundi.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Burundi.Width,
                                                               AlriMex.Properties.Resources.Burundi.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix90.FlagFilename = "Burundi.png";
                // Count is 90; Burundi is the 90th entry added.
                this.Add(cPrefix90);

                // Index 90, prefix '258', closing the '25x' run; the next prefix skips '259'.
                CCountryPrefix cPrefix91 = new CCountryPrefix();
                cPrefix91.CountryName = "Mozambique";
                cPrefix91.Prefix = "258";
                cPrefix91.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Mozambique.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Mozambique.Width,
                                                               AlriMex.Properties.Resources.Mozambique.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix91.FlagFilename = "Mozambique.png";
                // Count is 91; the '26x' entries that follow run from '260' to '269'.
                this.Add(cPrefix91);

                // Index 91, prefix '260', opening the '26x' run.
                CCountryPrefix cPrefix92 = new CCountryPrefix();
                cPrefix92.CountryName = "Zambia";
                cPrefix92.Prefix = "260";
                cPrefix92.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Zambia.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Zambia.Width,
                                                               AlriMex.Properties.Resources.Zambia.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix92.FlagFilename = "Zambia.png";
                // Count is 92; Zambia's flag is its own resource.
                this.Add(cPrefix92);

                // Index 92, prefix '261'.
                CCountryPrefix cPrefix93 = new CCountryPrefix();
                cPrefix93.CountryName = "Madagascar";
                cPrefix93.Prefix = "261";
                cPrefix93.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Madagascar.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Madagascar.Width,
                                                               AlriMex.Properties.Resources.Madagascar.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix93.FlagFilename = "Madagascar.png";
                // Count is 93; a throw in the next block would keep these 93.
                this.Add(cPrefix93);

                // Index 93, prefix '262', named France and using the France resource and file
                // name, as at index 8.
                CCountryPrefix cPrefix94 = new CCountryPrefix();
                cPrefix94.CountryName = "France";
                cPrefix94.Prefix = "262";
                // GetHbitmap makes a new handle on each call, so this entry gets its own
                // BitmapSource rather than the one built at index 8.
                cPrefix94.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.France.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.France.Width,
                                                               AlriMex.Properties.Resources.France.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix94.FlagFilename = "France.png";
                // Count is 94; there are now two entries named 'France', with prefixes '33' and
                // '262'.
                this.Add(cPrefix94);

                // Index 94 matches index 93 in every field: name 'France', prefix '262' and the
                // same flag resource and file name.
                CCountryPrefix cPrefix95 = new CCountryPrefix();
                cPrefix95.CountryName = "France";
                cPrefix95.Prefix = "262";
                cPrefix95.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.France.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.France.Width,
                                                               AlriMex.Properties.Resources.France.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix95.FlagFilename = "France.png";
                // Count is 95. List<T> keeps both '262' entries; nothing here removes repeats, so
                // two items with equal values sit at indices 93 and 94.
                this.Add(cPrefix95);

                // Index 95, prefix '263'.
                CCountryPrefix cPrefix96 = new CCountryPrefix();
                cPrefix96.CountryName = "Zimbabwe";
                cPrefix96.Prefix = "263";
                cPrefix96.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Zimbabwe.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Zimbabwe.Width,
                                                               AlriMex.Properties.Resources.Zimbabwe.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix96.FlagFilename = "Zimbabwe.png";
                // Count is 96; Zimbabwe follows the two '262' entries in value order.
                this.Add(cPrefix96);

                // Index 96, prefix '264'.
                CCountryPrefix cPrefix97 = new CCountryPrefix();
                cPrefix97.CountryName = "Namibia";
                cPrefix97.Prefix = "264";
                cPrefix97.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Namibia.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Namibia.Width,
                                                               AlriMex.Properties.Resources.Namibia.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix97.FlagFilename = "Namibia.png";
                // Count is 97; a failure in the Malawi block would leave these 97.
                this.Add(cPrefix97);

                // Index 97, prefix '265'.
                CCountryPrefix cPrefix98 = new CCountryPrefix();
                cPrefix98.CountryName = "Malawi";
                cPrefix98.Prefix = "265";
                cPrefix98.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Malawi.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Malawi.Width,
                                                               AlriMex.Properties.Resources.Malawi.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix98.FlagFilename = "Malawi.png";
                // Count is 98; four '26x' entries remain.
                this.Add(cPrefix98);

                // Index 98, prefix '266'.
                CCountryPrefix cPrefix99 = new CCountryPrefix();
                cPrefix99.CountryName = "Lesotho";
                cPrefix99.Prefix = "266";
                cPrefix99.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Lesotho.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Lesotho.Width,
                                                               AlriMex.Properties.Resources.Lesotho.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix99.FlagFilename = "Lesotho.png";
                // Count is 99; Lesotho's resource and file name match CountryName exactly.
                this.Add(cPrefix99);

                // Index 99, prefix '267'.
                CCountryPrefix cPrefix100 = new CCountryPrefix();
                cPrefix100.CountryName = "Botswana";
                cPrefix100.Prefix = "267";
                cPrefix100.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Botswana.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Botswana.Width,
                                                               AlriMex.Properties.Resources.Botswana.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix100.FlagFilename = "Botswana.png";
                // Count is 100; Botswana is the 100th entry added.
                this.Add(cPrefix100);

                // Index 100, prefix '268'.
                CCountryPrefix cPrefix101 = new CCountryPrefix();
                cPrefix101.CountryName = "Swaziland";
                cPrefix101.Prefix = "268";
                cPrefix101.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Swaziland.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Swaziland.Width,
                                                               AlriMex.Properties.Resources.Swaziland.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix101.FlagFilename = "Swaziland.png";
                // Count is 101; a throw in the Comoros block would keep these 101.
                this.Add(cPrefix101);

                // Index 101, prefix '269', closing the '26x' run; the next entry jumps to '290',
                // skipping '27x' and '28x'.
                CCountryPrefix cPrefix102 = new CCountryPrefix();
                cPrefix102.CountryName = "Comoros";
                cPrefix102.Prefix = "269";
                cPrefix102.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Comoros.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Comoros.Width,
                                                               AlriMex.Properties.Resources.Comoros.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix102.FlagFilename = "Comoros.png";
                // Count is 102; no entry in the list starts with '27' or '28' except Greece-free
                // two-digit '27' at index 4, which is shorter.
                this.Add(cPrefix102);

                // Index 102 reuses the name and the Saint Helena resource from index 79 but with
                // prefix '290', so each name-based lookup that takes the first hit finds '247',
                // not this entry.
                CCountryPrefix cPrefix103 = new CCountryPrefix();
                cPrefix103.CountryName = "Saint Helena";
                cPrefix103.Prefix = "290";
                cPrefix103.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Saint_Helena.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Saint_Helena.Width,
                                                               AlriMex.Properties.Resources.Saint_Helena.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix103.FlagFilename = "Saint_Helena.png";
                // Count is 103; 'Saint Helena' now appears twice, with two separate BitmapSource
                // objects built from one resource.
                this.Add(cPrefix103);

                // Index 103, prefix '291'.
                CCountryPrefix cPrefix104 = new CCountryPrefix();
                cPrefix104.CountryName = "Eritrea";
                cPrefix104.Prefix = "291";
                cPrefix104.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Eritrea.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Eritrea.Width,
                                                               AlriMex.Properties.Resources.Eritrea.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix104.FlagFilename = "Eritrea.png";
                // Count is 104; the '29x' entries use '290', '291', '297', '298' and '299'.
                this.Add(cPrefix104);

                // Index 104, prefix '297'; '292' to '296' are not used.
                CCountryPrefix cPrefix105 = new CCountryPrefix();
                cPrefix105.CountryName = "Aruba";
                cPrefix105.Prefix = "297";
                cPrefix105.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Aruba.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Aruba.Width,
                                                               AlriMex.Properties.Resources.Aruba.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix105.FlagFilename = "Aruba.png";
                // Count is 105; Aruba's flag is its own resource.
                this.Add(cPrefix105);

                // Index 105, prefix '298'. 'Faroe_Islands' is the resource and file form of 'Faroe
                // Islands'.
                CCountryPrefix cPrefix106 = new CCountryPrefix();
                cPrefix106.CountryName = "Faroe Islands";
                cPrefix106.Prefix = "298";
                cPrefix106.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Faroe_Islands.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Faroe_Islands.Width,
                                                               AlriMex.Properties.Resources.Faroe_Islands.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix106.FlagFilename = "Faroe_Islands.png";
                // Count is 106; a failure in the Greenland block would leave these 106.
                this.Add(cPrefix106);

                // Index 106, prefix '299', closing the '29x' entries.
                CCountryPrefix cPrefix107 = new CCountryPrefix();
                cPrefix107.CountryName = "Greenland";
                cPrefix107.Prefix = "299";
                cPrefix107.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Greenland.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Greenland.Width,
                                                               AlriMex.Properties.Resources.Greenland.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix107.FlagFilename = "Greenland.png";
                // Count is 107; the next entry jumps to '350', and the '35x' run has no gaps up to
                // '359'.
                this.Add(cPrefix107);

                // Index 107, prefix '350', opening the '35x' run. No two-digit entry is '35', so
                // these overlap nothing shorter.
                CCountryPrefix cPrefix108 = new CCountryPrefix();
                cPrefix108.CountryName = "Gibraltar";
                cPrefix108.Prefix = "350";
                cPrefix108.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Gibraltar.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Gibraltar.Width,
                                                               AlriMex.Properties.Resources.Gibraltar.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix108.FlagFilename = "Gibraltar.png";
                // Count is 108; nine more '35x' entries follow.
                this.Add(cPrefix108);

                // Index 108, prefix '351'.
                CCountryPrefix cPrefix109 = new CCountryPrefix();
                cPrefix109.CountryName = "Portugal";
                cPrefix109.Prefix = "351";
                cPrefix109.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Portugal.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Portugal.Width,
                                                               AlriMex.Properties.Resources.Portugal.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix109.FlagFilename = "Portugal.png";
                // Count is 109; Portugal's resource and file name match CountryName exactly.
                this.Add(cPrefix109);

                // Index 109, prefix '352'.
                CCountryPrefix cPrefix110 = new CCountryPrefix();
                cPrefix110.CountryName = "Luxembourg";
                cPrefix110.Prefix = "352";
                cPrefix110.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Luxembourg.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Luxembourg.Width,
                                                               AlriMex.Properties.Resources.Luxembourg.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix110.FlagFilename = "Luxembourg.png";
                // Count is 110; a throw in the Ireland block would keep these 110.
                this.Add(cPrefix110);

                // Index 110, prefix '353'.
                CCountryPrefix cPrefix111 = new CCountryPrefix();
                cPrefix111.CountryName = "Ireland";
                cPrefix111.Prefix = "353";
                cPrefix111.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Ireland.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Ireland.Width,
                                                               AlriMex.Properties.Resources.Ireland.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix111.FlagFilename = "Ireland.png";
                // Count is 111; CountryName 'Ireland' is contained in 'Iceland' only by its final
                // letters, so an exact compare is needed to tell names apart, not a suffix test.
                this.Add(cPrefix111);

                // Index 111, prefix '354'.
                CCountryPrefix cPrefix112 = new CCountryPrefix();
                cPrefix112.CountryName = "Iceland";
                cPrefix112.Prefix = "354";
                cPrefix112.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Iceland.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Iceland.Width,
                                                               AlriMex.Properties.Resources.Iceland.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix112.FlagFilename = "Iceland.png";
                // Count is 112; the '35x' run now has five entries.
                this.Add(cPrefix112);

                // Index 112, prefix '355'.
                CCountryPrefix cPrefix113 = new CCountryPrefix();
                cPrefix113.CountryName = "Albania";
                cPrefix113.Prefix = "355";
                cPrefix113.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Albania.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Albania.Width,
                                                               AlriMex.Properties.Resources.Albania.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix113.FlagFilename = "Albania.png";
                // Count is 113; a failure in the Malta block would leave these 113.
                this.Add(cPrefix113);

                // Index 113, prefix '356'.
                CCountryPrefix cPrefix114 = new CCountryPrefix();
                cPrefix114.CountryName = "Malta";
                cPrefix114.Prefix = "356";
                cPrefix114.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Malta.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Malta.Width,
                                                               AlriMex.Properties.Resources.Malta.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix114.FlagFilename = "Malta.png";
                // Count is 114; three '35x' entries remain.
                this.Add(cPrefix114);

                // Index 114, prefix '357'.
                CCountryPrefix cPrefix115 = new CCountryPrefix();
                cPrefix115.CountryName = "Cyprus";
                cPrefix115.Prefix = "357";
                cPrefix115.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Cyprus.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Cyprus.Width,
                                                               AlriMex.Properties.Resources.Cyprus.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix115.FlagFilename = "Cyprus.png";
                // Count is 115; Cyprus's flag is its own resource.
                this.Add(cPrefix115);

                // Index 115, prefix '358'.
                CCountryPrefix cPrefix116 = new CCountryPrefix();
                cPrefix116.CountryName = "Finland";
                cPrefix116.Prefix = "358";
                cPrefix116.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Finland.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Finland.Width,
                                                               AlriMex.Properties.Resources.Finland.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix116.FlagFilename = "Finland.png";
                // Count is 116; one '35x' entry remains.
                this.Add(cPrefix116);

                // Index 116, prefix '359', closing the '35x' run; the next entry jumps to '370',
                // skipping '36x'.
                CCountryPrefix cPrefix117 = new CCountryPrefix();
                cPrefix117.CountryName = "Bulgaria";
                cPrefix117.Prefix = "359";
                cPrefix117.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Bulgaria.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Bulgaria.Width,
                                                               AlriMex.Properties.Resources.Bulgaria.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix117.FlagFilename = "Bulgaria.png";
                // Count is 117; the two-digit '36' at index 10 is not the start of any three-digit
                // prefix here.
                this.Add(cPrefix117);

                // Index 117, prefix '370', opening a run that goes without gaps to '382'.
                CCountryPrefix cPrefix118 = new CCountryPrefix();
                cPrefix118.CountryName = "Lithuania";
                cPrefix118.Prefix = "370";
                cPrefix118.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Lithuania.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Lithuania.Width,
                                                               AlriMex.Properties.Resources.Lithuania.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix118.FlagFilename = "Lithuania.png";
                // Count is 118; no two-digit entry is '37', so the '37x' entries overlap nothing
                // shorter.
                this.Add(cPrefix118);

                // Index 118, prefix '371'.
                CCountryPrefix cPrefix119 = new CCountryPrefix();
                cPrefix119.CountryName = "Latvia";
                cPrefix119.Prefix = "371";
                cPrefix119.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Latvia.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Latvia.Width,
                                                               AlriMex.Properties.Resources.Latvia.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix119.FlagFilename = "Latvia.png";
                // Count is 119; a throw in the Estonia block would keep these 119.
                this.Add(cPrefix119);

                // Index 119, prefix '372'.
                CCountryPrefix cPrefix120 = new CCountryPrefix();
                cPrefix120.CountryName = "Estonia";
                cPrefix120.Prefix = "372";
                cPrefix120.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Estonia.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Estonia.Width,
                                                               AlriMex.Properties.Resources.Estonia.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix120.FlagFilename = "Estonia.png";
                // Count is 120; Estonia is the 120th entry added.
                this.Add(cPrefix120);

                // Index 120, prefix '373'.
                CCountryPrefix cPrefix121 = new CCountryPrefix();
                cPrefix121.CountryName = "Moldova";
                cPrefix121.Prefix = "373";
                cPrefix121.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Moldova.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Moldova.Width,
                                                               AlriMex.Properties.Resources.Moldova.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix121.FlagFilename = "Moldova.png";
                // Count is 121; Moldova's resource and file name match CountryName exactly.
                this.Add(cPrefix121);

                // Index 121, prefix '374'.
                CCountryPrefix cPrefix122 = new CCountryPrefix();
                cPrefix122.CountryName = "Armenia";
                cPrefix122.Prefix = "374";
                cPrefix122.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Armenia.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Armenia.Width,
                                                               AlriMex.Properties.Resources.Armenia.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix122.FlagFilename = "Armenia.png";
                // Count is 122; a failure in the Belarus block would leave these 122.
                this.Add(cPrefix122);

                // Index 122, prefix '375'.
                CCountryPrefix cPrefix123 = new CCountryPrefix();
                cPrefix123.CountryName = "Belarus";
                cPrefix123.Prefix = "375";
                cPrefix123.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Belarus.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Belarus.Width,
                                                               AlriMex.Properties.Resources.Belarus.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix123.FlagFilename = "Belarus.png";
                // Count is 123; four '37x' entries remain.
                this.Add(cPrefix123);

                // Index 123, prefix '376'.
                CCountryPrefix cPrefix124 = new CCountryPrefix();
                cPrefix124.CountryName = "Andorra";
                cPrefix124.Prefix = "376";
                cPrefix124.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Andorra.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Andorra.Width,
                                                               AlriMex.Properties.Resources.Andorra.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix124.FlagFilename = "Andorra.png";
                // Count is 124; Andorra's flag is its own resource.
                this.Add(cPrefix124);

                // Index 124, prefix '377'.
                CCountryPrefix cPrefix125 = new CCountryPrefix();
                cPrefix125.CountryName = "Monaco";
                cPrefix125.Prefix = "377";
                cPrefix125.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Monaco.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Monaco.Width,
                                                               AlriMex.Properties.Resources.Monaco.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix125.FlagFilename = "Monaco.png";
                // Count is 125; a throw in the San Marino block would keep these 125.
                this.Add(cPrefix125);

                // Index 125, prefix '378'. 'San_Marino' is the resource and file form of 'San
                // Marino'.
                CCountryPrefix cPrefix126 = new CCountryPrefix();
                cPrefix126.CountryName = "San Marino";
                cPrefix126.Prefix = "378";
                cPrefix126.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.San_Marino.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.San_Marino.Width,
                                                               AlriMex.Properties.Resources.San_Marino.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix126.FlagFilename = "San_Marino.png";
                // Count is 126; one '37x' entry remains.
                this.Add(cPrefix126);

                // Index 126, prefix '379', closing the '37x' entries. 'Vatican_City' is the
                // resource and file form of CountryName.
                CCountryPrefix cPrefix127 = new CCountryPrefix();
                cPrefix127.CountryName = "Vatican City";
                cPrefix127.Prefix = "379";
                cPrefix127.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Vatican_City.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Vatican_City.Width,
                                                               AlriMex.Properties.Resources.Vatican_City.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix127.FlagFilename = "Vatican_City.png";
                // Count is 127; the '38x' entries that follow use '380' to '382', then '385' to
                // '387' and '389'.
                this.Add(cPrefix127);

                // Index 127, prefix '380', opening the '38x' entries.
                CCountryPrefix cPrefix128 = new CCountryPrefix();
                cPrefix128.CountryName = "Ukraine";
                cPrefix128.Prefix = "380";
                cPrefix128.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Ukraine.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Ukraine.Width,
                                                               AlriMex.Properties.Resources.Ukraine.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix128.FlagFilename = "Ukraine.png";
                // Count is 128; no two-digit entry is '38', so these overlap nothing shorter.
                this.Add(cPrefix128);

                // Index 128, prefix '381'.
                CCountryPrefix cPrefix129 = new CCountryPrefix();
                cPrefix129.CountryName = "Serbia";
                cPrefix129.Prefix = "381";
                cPrefix129.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Serbia.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Serbia.Width,
                                                               AlriMex.Properties.Resources.Serbia.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix129.FlagFilename = "Serbia.png";
                // Count is 129; a failure in the Montenegro block would leave these 129.
                this.Add(cPrefix129);

                // Index 129, prefix '382'; the next entry skips '383' and '384'.
                CCountryPrefix cPrefix130 = new CCountryPrefix();
                cPrefix130.CountryName = "Montenegro";
                cPrefix130.Prefix = "382";
                cPrefix130.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Montenegro.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Montenegro.Width,
                                                               AlriMex.Properties.Resources.Montenegro.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix130.FlagFilename = "Montenegro.png";
                // Count is 130; Montenegro's resource and file name match CountryName exactly.
                this.Add(cPrefix130);

                // Index 130, prefix '385'.
                CCountryPrefix cPrefix131 = new CCountryPrefix();
                cPrefix131.CountryName = "Croatia";
                cPrefix131.Prefix = "385";
                cPrefix131.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Croatia.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Croatia.Width,
                                                               AlriMex.Properties.Resources.Croatia.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix131.FlagFilename = "Croatia.png";
                // Count is 131; two '38x' entries remain before the skip of '388'.
                this.Add(cPrefix131);

                // Index 131, prefix '386'.
                CCountryPrefix cPrefix132 = new CCountryPrefix();
                cPrefix132.CountryName = "Slovenia";
                cPrefix132.Prefix = "386";
                cPrefix132.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Slovenia.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Slovenia.Width,
                                                               AlriMex.Properties.Resources.Slovenia.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix132.FlagFilename = "Slovenia.png";
                // Count is 132; a throw in the next block would keep these 132.
                this.Add(cPrefix132);

                // Index 132, prefix '387'. 'Bosnia_and_Herzegovina' joins three words of
                // CountryName with underscores.
                CCountryPrefix cPrefix133 = new CCountryPrefix();
                cPrefix133.CountryName = "Bosnia and Herzegovina";
                cPrefix133.Prefix = "387";
                cPrefix133.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Bosnia_and_Herzegovina.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Bosnia_and_Herzegovina.Width,
                                                               AlriMex.Properties.Resources.Bosnia_and_Herzegovina.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix133.FlagFilename = "Bosnia_and_Herzegovina.png";
                // Count is 133; the next entry skips '388'.
                this.Add(cPrefix133);

                // Index 133, prefix '389', closing the '38x' entries.
                CCountryPrefix cPrefix134 = new CCountryPrefix();
                cPrefix134.CountryName = "Macedonia";
                cPrefix134.Prefix = "389";
                cPrefix134.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Macedonia.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Macedonia.Width,
                                                               AlriMex.Properties.Resources.Macedonia.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix134.FlagFilename = "Macedonia.png";
                // Count is 134; the next entry jumps to '420', skipping '39x' and '41x'.
                this.Add(cPrefix134);

                // Index 134, prefix '420', opening the '42x' entries '420', '421' and '423'. No
                // two-digit entry is '42', so they overlap nothing shorter.
                CCountryPrefix cPrefix135 = new CCountryPrefix();
                cPrefix135.CountryName = "Czech Republic";
                cPrefix135.Prefix = "420";
                cPrefix135.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Czech_Republic.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Czech_Republic.Width,
                                                               AlriMex.Properties.Resources.Czech_Republic.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix135.FlagFilename = "Czech_Republic.png";
                // Count is 135; 'Czech_Republic.png' follows the underscore form of the resource
                // name.
                this.Add(cPrefix135);

                // Index 135, prefix '421'.
                CCountryPrefix cPrefix136 = new CCountryPrefix();
                cPrefix136.CountryName = "Slovakia";
                cPrefix136.Prefix = "421";
                cPrefix136.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Slovakia.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Slovakia.Width,
                                                               AlriMex.Properties.Resources.Slovakia.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix136.FlagFilename = "Slovakia.png";
                // Count is 136; a failure in the Liechtenstein block would leave these 136.
                this.Add(cPrefix136);

                // Index 136, prefix '423'; '422' is not used.
                CCountryPrefix cPrefix137 = new CCountryPrefix();
                cPrefix137.CountryName = "Liechtenstein";
                cPrefix137.Prefix = "423";
                cPrefix137.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Liechtenstein.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Liechtenstein.Width,
                                                               AlriMex.Properties.Resources.Liechtenstein.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix137.FlagFilename = "Liechtenstein.png";
                // Count is 137; the next entry jumps to '500'.
                this.Add(cPrefix137);

                // Index 137, prefix '500', opening the '50x' run, which has no gaps up to '509'.
                CCountryPrefix cPrefix138 = new CCountryPrefix();
                cPrefix138.CountryName = "Falkland Islands";
                cPrefix138.Prefix = "500";
                cPrefix138.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Falkland_Islands.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Falkland_Islands.Width,
                                                               AlriMex.Properties.Resources.Falkland_Islands.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix138.FlagFilename = "Falkland_Islands.png";
                // Count is 138; 'Falkland_Islands.png' follows the underscore form of the resource
                // name.
                this.Add(cPrefix138);

                // Index 138, prefix '501'.
                CCountryPrefix cPrefix139 = new CCountryPrefix();
                cPrefix139.CountryName = "Belize";
                cPrefix139.Prefix = "501";
                cPrefix139.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Belize.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Belize.Width,
                                                               AlriMex.Properties.Resources.Belize.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix139.FlagFilename = "Belize.png";
                // Count is 139; Belize's flag is its own resource.
                this.Add(cPrefix139);

                // Index 139, prefix '502'.
                CCountryPrefix cPrefix140 = new CCountryPrefix();
                cPrefix140.CountryName = "Guatemala";
                cPrefix140.Prefix = "502";
                cPrefix140.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Guatemala.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Guatemala.Width,
                                                               AlriMex.Properties.Resources.Guatemala.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix140.FlagFilename = "Guatemala.png";
                // Count is 140; a throw in the El Salvador block would keep these 140.
                this.Add(cPrefix140);

                // Index 140, prefix '503'. 'El_Salvador' is the resource and file form of 'El
                // Salvador'.
                CCountryPrefix cPrefix141 = new CCountryPrefix();
                cPrefix141.CountryName = "El Salvador";
                cPrefix141.Prefix = "503";
                cPrefix141.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.El_Salvador.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.El_Salvador.Width,
                                                               AlriMex.Properties.Resources.El_Salvador.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix141.FlagFilename = "El_Salvador.png";
                // Count is 141; the '50x' run now has four entries.
                this.Add(cPrefix141);

                // Index 141, prefix '504'.
                CCountryPrefix cPrefix142 = new CCountryPrefix();
                cPrefix142.CountryName = "Honduras";
                cPrefix142.Prefix = "504";
                cPrefix142.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Honduras.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Honduras.Width,
                                                               AlriMex.Properties.Resources.Honduras.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix142.FlagFilename = "Honduras.png";
                // Count is 142; a failure in the Nicaragua block would leave these 142.
                this.Add(cPrefix142);

                // Index 142, prefix '505'.
                CCountryPrefix cPrefix143 = new CCountryPrefix();
                cPrefix143.CountryName = "Nicaragua";
                cPrefix143.Prefix = "505";
                cPrefix143.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Nicaragua.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Nicaragua.Width,
                                                               AlriMex.Properties.Resources.Nicaragua.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix143.FlagFilename = "Nicaragua.png";
                // Count is 143; Nicaragua's resource and file name match CountryName exactly.
                this.Add(cPrefix143);

                // Index 143, prefix '506'. 'Costa_Rica' is the resource and file form of 'Costa
                // Rica'.
                CCountryPrefix cPrefix144 = new CCountryPrefix();
                cPrefix144.CountryName = "Costa Rica";
                cPrefix144.Prefix = "506";
                cPrefix144.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Costa_Rica.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Costa_Rica.Width,
                                                               AlriMex.Properties.Resources.Costa_Rica.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix144.FlagFilename = "Costa_Rica.png";
                // Count is 144; three '50x' entries remain.
                this.Add(cPrefix144);

                // Index 144, prefix '507'.
                CCountryPrefix cPrefix145 = new CCountryPrefix();
                cPrefix145.CountryName = "Panama";
                cPrefix145.Prefix = "507";
                cPrefix145.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Panama.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Panama.Width,
                                                               AlriMex.Properties.Resources.Panama.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix145.FlagFilename = "Panama.png";
                // Count is 145; a throw in the next block would keep these 145.
                this.Add(cPrefix145);

                // Index 145, prefix '508', the fourth entry named France; it uses the France
                // resource and file name like the others.
                CCountryPrefix cPrefix146 = new CCountryPrefix();
                cPrefix146.CountryName = "France";
                cPrefix146.Prefix = "508";
                cPrefix146.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.France.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.France.Width,
                                                               AlriMex.Properties.Resources.France.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix146.FlagFilename = "France.png";
                // Count is 146; a lookup by the name 'France' still returns index 8 first, since
                // that entry came earlier.
                this.Add(cPrefix146);

                // Index 146, prefix '509', closing the '50x' run.
                CCountryPrefix cPrefix147 = new CCountryPrefix();
                cPrefix147.CountryName = "Haiti";
                cPrefix147.Prefix = "509";
                cPrefix147.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Haiti.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Haiti.Width,
                                                               AlriMex.Properties.Resources.Haiti.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix147.FlagFilename = "Haiti.png";
                // Count is 147; the next entry jumps to '590', and the '59x' run has no gaps up to
                // '599'.
                this.Add(cPrefix147);

                // Index 147, prefix '590', opening the '59x' run. No two-digit entry is '59', so
                // these overlap nothing shorter.
                CCountryPrefix cPrefix148 = new CCountryPrefix();
                cPrefix148.CountryName = "Guadeloupe";
                cPrefix148.Prefix = "590";
                cPrefix148.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Guadeloupe.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Guadeloupe.Width,
                                                               AlriMex.Properties.Resources.Guadeloupe.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix148.FlagFilename = "Guadeloupe.png";
                // Count is 148; Guadeloupe has its own resource, unlike the France-named entries.
                this.Add(cPrefix148);

                // Index 148, prefix '591'.
                CCountryPrefix cPrefix149 = new CCountryPrefix();
                cPrefix149.CountryName = "Bolivia";
                cPrefix149.Prefix = "591";
                cPrefix149.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Bolivia.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Bolivia.Width,
                                                               AlriMex.Properties.Resources.Bolivia.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix149.FlagFilename = "Bolivia.png";
                // Count is 149; a failure in the Guyana block would leave these 149.
                this.Add(cPrefix149);

                // Index 149, prefix '592'.
                CCountryPrefix cPrefix150 = new CCountryPrefix();
                cPrefix150.CountryName = "Guyana";
                cPrefix150.Prefix = "592";
                cPrefix150.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Guyana.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Guyana.Width,
                                                               AlriMex.Properties.Resources.Guyana.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix150.FlagFilename = "Guyana.png";
                // Count is 150; Guyana is the 150th entry added.
                this.Add(cPrefix150);

                // Index 150, prefix '593'.
                CCountryPrefix cPrefix151 = new CCountryPrefix();
                cPrefix151.CountryName = "Ecuador";
                cPrefix151.Prefix = "593";
                cPrefix151.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Ecuador.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Ecuador.Width,
                                                               AlriMex.Properties.Resources.Ecuador.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix151.FlagFilename = "Ecuador.png";
                // Count is 151; Ecuador's resource and file name match CountryName exactly.
                this.Add(cPrefix151);

                // Index 151, prefix '594', the fifth entry named France, again using the shared
                // France resource and file name.
                CCountryPrefix cPrefix152 = new CCountryPrefix();
                cPrefix152.CountryName = "France";
                cPrefix152.Prefix = "594";
                cPrefix152.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.France.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.France.Width,
                                                               AlriMex.Properties.Resources.France.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix152.FlagFilename = "France.png";
                // Count is 152; five of the seven France entries are now in place.
                this.Add(cPrefix152);

                // Index 152, prefix '595'.
                CCountryPrefix cPrefix153 = new CCountryPrefix();
                cPrefix153.CountryName = "Paraguay";
                cPrefix153.Prefix = "595";
                cPrefix153.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Paraguay.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Paraguay.Width,
                                                               AlriMex.Properties.Resources.Paraguay.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix153.FlagFilename = "Paraguay.png";
                // Count is 153; a throw in the Martinique block would keep these 153.
                this.Add(cPrefix153);

                // Index 153, prefix '596'.
                CCountryPrefix cPrefix154 = new CCountryPrefix();
                cPrefix154.CountryName = "Martinique";
                cPrefix154.Prefix = "596";
                cPrefix154.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Martinique.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Martinique.Width,
                                                               AlriMex.Properties.Resources.Martinique.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix154.FlagFilename = "Martinique.png";
                // Count is 154; Martinique has its own resource.
                this.Add(cPrefix154);

                // Index 154, prefix '597'.
                CCountryPrefix cPrefix155 = new CCountryPrefix();
                cPrefix155.CountryName = "Suriname";
                cPrefix155.Prefix = "597";
                cPrefix155.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Suriname.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Suriname.Width,
                                                               AlriMex.Properties.Resources.Suriname.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix155.FlagFilename = "Suriname.png";
                // Count is 155; two '59x' entries remain.
                this.Add(cPrefix155);

                // Index 155, prefix '598'.
                CCountryPrefix cPrefix156 = new CCountryPrefix();
                cPrefix156.CountryName = "Uruguay";
                cPrefix156.Prefix = "598";
                cPrefix156.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Uruguay.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Uruguay.Width,
                                                               AlriMex.Properties.Resources.Uruguay.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix156.FlagFilename = "Uruguay.png";
                // Count is 156; a failure in the next block would leave these 156.
                this.Add(cPrefix156);

                // Index 156, prefix '599', closing the '59x' run. CountryName 'Netherlands
                // Antilles' starts with 'Netherlands', the name at index 6.
                CCountryPrefix cPrefix157 = new CCountryPrefix();
                cPrefix157.CountryName = "Netherlands Antilles";
                cPrefix157.Prefix = "599";
                cPrefix157.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Netherlands_Antilles.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Netherlands_Antilles.Width,
                                                               AlriMex.Properties.Resources.Netherlands_Antilles.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix157.FlagFilename = "Netherlands_Antilles.png";
                // Count is 157; a starts-with search for 'Netherlands' matches this entry and
                // index 6.
                this.Add(cPrefix157);

                // Index 157, prefix '670'; '671' is skipped. 'East_Timor' is the resource and file
                // form of CountryName.
                CCountryPrefix cPrefix158 = new CCountryPrefix();
                cPrefix158.CountryName = "East Timor";
                cPrefix158.Prefix = "670";
                cPrefix158.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.East_Timor.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.East_Timor.Width,
                                                               AlriMex.Properties.Resources.East_Timor.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix158.FlagFilename = "East_Timor.png";
                // Count is 158; no two-digit entry is '67', so the '67x' entries overlap nothing
                // shorter.
                this.Add(cPrefix158);

                // Index 158, prefix '672'.
                CCountryPrefix cPrefix159 = new CCountryPrefix();
                cPrefix159.CountryName = "Christmas Island";
                cPrefix159.Prefix = "672";
                cPrefix159.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Christmas_Island.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Christmas_Island.Width,
                                                               AlriMex.Properties.Resources.Christmas_Island.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix159.FlagFilename = "Christmas_Island.png";
                // Count is 159; 'Christmas_Island.png' follows the underscore form of the resource
                // name.
                this.Add(cPrefix159);

                // Index 159, prefix '673'.
                CCountryPrefix cPrefix160 = new CCountryPrefix();
                cPrefix160.CountryName = "Brunei";
                cPrefix160.Prefix = "673";
                cPrefix160.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Brunei.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Brunei.Width,
                                                               AlriMex.Properties.Resources.Brunei.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix160.FlagFilename = "Brunei.png";
                // Count is 160; a throw in the Nauru block would keep these 160.
                this.Add(cPrefix160);

                // Index 160, prefix '674'.
                CCountryPrefix cPrefix161 = new CCountryPrefix();
                cPrefix161.CountryName = "Nauru";
                cPrefix161.Prefix = "674";
                cPrefix161.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Nauru.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Nauru.Width,
                                                               AlriMex.Properties.Resources.Nauru.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix161.FlagFilename = "Nauru.png";
                // Count is 161; Nauru's flag is its own resource.
                this.Add(cPrefix161);

                // Index 161, prefix '675'. 'Papua_New_Guinea' joins three words with underscores;
                // CountryName contains 'Guinea' like three other entries.
                CCountryPrefix cPrefix162 = new CCountryPrefix();
                cPrefix162.CountryName = "Papua New Guinea";
                cPrefix162.Prefix = "675";
                cPrefix162.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Papua_New_Guinea.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Papua_New_Guinea.Width,
                                                               AlriMex.Properties.Resources.Papua_New_Guinea.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix162.FlagFilename = "Papua_New_Guinea.png";
                // Count is 162; four names in the list now contain 'Guinea'.
                this.Add(cPrefix162);

                // Index 162, prefix '676'.
                CCountryPrefix cPrefix163 = new CCountryPrefix();
                cPrefix163.CountryName = "Tonga";
                cPrefix163.Prefix = "676";
                cPrefix163.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Tonga.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Tonga.Width,
                                                               AlriMex.Properties.Resources.Tonga.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix163.FlagFilename = "Tonga.png";
                // Count is 163; a failure in the Solomon Islands block would leave these 163.
                this.Add(cPrefix163);

                // Index 163, prefix '677'.
                CCountryPrefix cPrefix164 = new CCountryPrefix();
                cPrefix164.CountryName = "Solomon Islands";
                cPrefix164.Prefix = "677";
                cPrefix164.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Solomon_Islands.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Solomon_Islands.Width,
                                                               AlriMex.Properties.Resources.Solomon_Islands.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix164.FlagFilename = "Solomon_Islands.png";
                // Count is 164; 'Solomon_Islands.png' follows the underscore form.
                this.Add(cPrefix164);

                // Index 164, prefix '678'.
                CCountryPrefix cPrefix165 = new CCountryPrefix();
                cPrefix165.CountryName = "Vanuatu";
                cPrefix165.Prefix = "678";
                cPrefix165.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Vanuatu.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Vanuatu.Width,
                                                               AlriMex.Properties.Resources.Vanuatu.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix165.FlagFilename = "Vanuatu.png";
                // Count is 165; one '67x' entry remains.
                this.Add(cPrefix165);

                // Index 165, prefix '679', closing the '67x' entries.
                CCountryPrefix cPrefix166 = new CCountryPrefix();
                cPrefix166.CountryName = "Fiji";
                cPrefix166.Prefix = "679";
                cPrefix166.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Fiji.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Fiji.Width,
                                                               AlriMex.Properties.Resources.Fiji.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix166.FlagFilename = "Fiji.png";
                // Count is 166; the '68x' entries that follow use '680' to '683' and '685' to
                // '689'.
                this.Add(cPrefix166);

                // Index 166, prefix '680', opening the '68x' entries.
                CCountryPrefix cPrefix167 = new CCountryPrefix();
                cPrefix167.CountryName = "Palau";
                cPrefix167.Prefix = "680";
                cPrefix167.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Palau.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Palau.Width,
                                                               AlriMex.Properties.Resources.Palau.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix167.FlagFilename = "Palau.png";
                // Count is 167; no two-digit entry is '68', so these overlap nothing shorter.
                this.Add(cPrefix167);

                // Index 167, prefix '681', the sixth entry named France, using the shared France
                // resource and file name.
                CCountryPrefix cPrefix168 = new CCountryPrefix();
                cPrefix168.CountryName = "France";
                cPrefix168.Prefix = "681";
                cPrefix168.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.France.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.France.Width,
                                                               AlriMex.Properties.Resources.France.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix168.FlagFilename = "France.png";
                // Count is 168; six of the seven France entries are now in place.
                this.Add(cPrefix168);

                // Index 168, prefix '682'. 'Cook_Islands' is the resource and file form of
                // CountryName.
                CCountryPrefix cPrefix169 = new CCountryPrefix();
                cPrefix169.CountryName = "Cook Islands";
                cPrefix169.Prefix = "682";
                cPrefix169.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Cook_Islands.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Cook_Islands.Width,
                                                               AlriMex.Properties.Resources.Cook_Islands.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix169.FlagFilename = "Cook_Islands.png";
                // Count is 169; a throw in the Niue block would keep these 169.
                this.Add(cPrefix169);

                // Index 169, prefix '683'; the next entry skips '684'.
                CCountryPrefix cPrefix170 = new CCountryPrefix();
                cPrefix170.CountryName = "Niue";
                cPrefix170.Prefix = "683";
                cPrefix170.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Niue.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Niue.Width,
                                                               AlriMex.Properties.Resources.Niue.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix170.FlagFilename = "Niue.png";
                // Count is 170; Niue's resource and file name match CountryName exactly.
                this.Add(cPrefix170);

                // Index 170, prefix '685'. CountryName 'Samoa' is also the end of 'American Samoa'
                // at index 220, so a contains search matches both.
                CCountryPrefix cPrefix171 = new CCountryPrefix();
                cPrefix171.CountryName = "Samoa";
                cPrefix171.Prefix = "685";
                cPrefix171.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Samoa.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Samoa.Width,
                                                               AlriMex.Properties.Resources.Samoa.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix171.FlagFilename = "Samoa.png";
                // Count is 171; a failure in the Kiribati block would leave these 171.
                this.Add(cPrefix171);

                // Index 171, prefix '686'.
                CCountryPrefix cPrefix172 = new CCountryPrefix();
                cPrefix172.CountryName = "Kiribati";
                cPrefix172.Prefix = "686";
                cPrefix172.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Kiribati.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Kiribati.Width,
                                                               AlriMex.Properties.Resources.Kiribati.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix172.FlagFilename = "Kiribati.png";
                // Count is 172; the next entry is the last one named France.
                this.Add(cPrefix172);

                // Index 172, prefix '687', the seventh and last entry named France, using the
                // shared France resource and file name.
                CCountryPrefix cPrefix173 = new CCountryPrefix();
                cPrefix173.CountryName = "France";
                cPrefix173.Prefix = "687";
                cPrefix173.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.France.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.France.Width,
                                                               AlriMex.Properties.Resources.France.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix173.FlagFilename = "France.png";
                // Count is 173; all seven France entries are in place, at indices 8, 93, 94, 145,
                // 151, 167 and 172.
                this.Add(cPrefix173);

                // Index 173, prefix '688'.
                CCountryPrefix cPrefix174 = new CCountryPrefix();
                cPrefix174.CountryName = "Tuvalu";
                cPrefix174.Prefix = "688";
                cPrefix174.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Tuvalu.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Tuvalu.Width,
                                                               AlriMex.Properties.Resources.Tuvalu.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix174.FlagFilename = "Tuvalu.png";
                // Count is 174; Tuvalu's flag is its own resource.
                this.Add(cPrefix174);

                // Index 174, prefix '689', closing the '68x' entries. It has its own
                // French_Polynesia resource rather than the France one.
                CCountryPrefix cPrefix175 = new CCountryPrefix();
                cPrefix175.CountryName = "French Polynesia";
                cPrefix175.Prefix = "689";
                cPrefix175.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.French_Polynesia.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.French_Polynesia.Width,
                                                               AlriMex.Properties.Resources.French_Polynesia.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix175.FlagFilename = "French_Polynesia.png";
                // Count is 175; 'French_Polynesia.png' follows the underscore form.
                this.Add(cPrefix175);

                // Index 175, prefix '690', opening the '69x' run from '690' to '692'.
                CCountryPrefix cPrefix176 = new CCountryPrefix();
                cPrefix176.CountryName = "Tokelau";
                cPrefix176.Prefix = "690";
                cPrefix176.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Tokelau.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Tokelau.Width,
                                                               AlriMex.Properties.Resources.Tokelau.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix176.FlagFilename = "Tokelau.png";
                // Count is 176; no two-digit entry is '69', so these overlap nothing shorter.
                this.Add(cPrefix176);

                // Index 176, prefix '691'. The resource name 'Federated_States_of_Micronesia'
                // joins four words with underscores.
                CCountryPrefix cPrefix177 = new CCountryPrefix();
                cPrefix177.CountryName = "Federated States of Micronesia";
                cPrefix177.Prefix = "691";
                cPrefix177.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Federated_States_of_Micronesia.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Federated_States_of_Micronesia.Width,
                                                               AlriMex.Properties.Resources.Federated_States_of_Micronesia.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix177.FlagFilename = "Federated_States_of_Micronesia.png";
                // Count is 177; a throw in the Marshall Islands block would keep these 177.
                this.Add(cPrefix177);

                // Index 177, prefix '692', closing the '69x' run.
                CCountryPrefix cPrefix178 = new CCountryPrefix();
                cPrefix178.CountryName = "Marshall Islands";
                cPrefix178.Prefix = "692";
                cPrefix178.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Marshall_Islands.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Marshall_Islands.Width,
                                                               AlriMex.Properties.Resources.Marshall_Islands.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix178.FlagFilename = "Marshall_Islands.png";
                // Count is 178; the next entry jumps to '850'.
                this.Add(cPrefix178);

                // Index 178, prefix '850', opening the '85x' entries '850', '852', '853', '855'
                // and '856'. No two-digit entry is '85'.
                CCountryPrefix cPrefix179 = new CCountryPrefix();
                cPrefix179.CountryName = "North Korea";
                cPrefix179.Prefix = "850";
                cPrefix179.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.North_Korea.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.North_Korea.Width,
                                                               AlriMex.Properties.Resources.North_Korea.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix179.FlagFilename = "North_Korea.png";
                // Count is 179; 'North_Korea.png' follows the underscore form of the resource
                // name.
                this.Add(cPrefix179);

                // Index 179, prefix '852'; '851' is skipped.
                CCountryPrefix cPrefix180 = new CCountryPrefix();
                cPrefix180.CountryName = "Hong Kong";
                cPrefix180.Prefix = "852";
                cPrefix180.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Hong_Kong.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Hong_Kong.Width,
                                                               AlriMex.Properties.Resources.Hong_Kong.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix180.FlagFilename = "Hong_Kong.png";
                // Count is 180; 'Hong_Kong.png' follows the underscore form.
                this.Add(cPrefix180);

                // Index 180, prefix '853'.
                CCountryPrefix cPrefix181 = new CCountryPrefix();
                cPrefix181.CountryName = "Macau";
                cPrefix181.Prefix = "853";
                cPrefix181.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Macau.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Macau.Width,
                                                               AlriMex.Properties.Resources.Macau.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix181.FlagFilename = "Macau.png";
                // Count is 181; a failure in the Cambodia block would leave these 181.
                this.Add(cPrefix181);

                // Index 181, prefix '855'; '854' is skipped.
                CCountryPrefix cPrefix182 = new CCountryPrefix();
                cPrefix182.CountryName = "Cambodia";
                cPrefix182.Prefix = "855";
                cPrefix182.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Cambodia.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Cambodia.Width,
                                                               AlriMex.Properties.Resources.Cambodia.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix182.FlagFilename = "Cambodia.png";
                // Count is 182; Cambodia's resource and file name match CountryName exactly.
                this.Add(cPrefix182);

                // Index 182, prefix '856', closing the '85x' entries.
                CCountryPrefix cPrefix183 = new CCountryPrefix();
                cPrefix183.CountryName = "Laos";
                cPrefix183.Prefix = "856";
                cPrefix183.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Laos.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Laos.Width,
                                                               AlriMex.Properties.Resources.Laos.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix183.FlagFilename = "Laos.png";
                // Count is 183; the next entry jumps to '880'.
                this.Add(cPrefix183);

                // Index 183, prefix '880'. No two-digit entry is '88', so this prefix overlaps
                // nothing shorter.
                CCountryPrefix cPrefix184 = new CCountryPrefix();
                cPrefix184.CountryName = "Bangladesh";
                cPrefix184.Prefix = "880";
                cPrefix184.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Bangladesh.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Bangladesh.Width,
                                                               AlriMex.Properties.Resources.Bangladesh.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix184.FlagFilename = "Bangladesh.png";
                // Count is 184; a throw in the Maldives block would keep these 184.
                this.Add(cPrefix184);

                // Index 184, prefix '960', opening the '96x' run from '960' to '968'. No two-digit
                // entry is '96'.
                CCountryPrefix cPrefix185 = new CCountryPrefix();
                cPrefix185.CountryName = "Maldives";
                cPrefix185.Prefix = "960";
                cPrefix185.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Maldives.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Maldives.Width,
                                                               AlriMex.Properties.Resources.Maldives.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix185.FlagFilename = "Maldives.png";
                // Count is 185; Maldives has its own resource.
                this.Add(cPrefix185);

                // Index 185, prefix '961'.
                CCountryPrefix cPrefix186 = new CCountryPrefix();
                cPrefix186.CountryName = "Lebanon";
                cPrefix186.Prefix = "961";
                cPrefix186.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Lebanon.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Lebanon.Width,
                                                               AlriMex.Properties.Resources.Lebanon.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix186.FlagFilename = "Lebanon.png";
                // Count is 186; eight more '96x' and '97x' entries follow before '992'.
                this.Add(cPrefix186);

                // Index 186, prefix '962'.
                CCountryPrefix cPrefix187 = new CCountryPrefix();
                cPrefix187.CountryName = "Jordan";
                cPrefix187.Prefix = "962";
                cPrefix187.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Jordan.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Jordan.Width,
                                                               AlriMex.Properties.Resources.Jordan.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix187.FlagFilename = "Jordan.png";
                // Count is 187; a failure in the Syria block would leave these 187.
                this.Add(cPrefix187);

                // Index 187, prefix '963'.
                CCountryPrefix cPrefix188 = new CCountryPrefix();
                cPrefix188.CountryName = "Syria";
                cPrefix188.Prefix = "963";
                cPrefix188.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Syria.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Syria.Width,
                                                               AlriMex.Properties.Resources.Syria.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix188.FlagFilename = "Syria.png";
                // Count is 188; Syria's resource and file name match CountryName exactly.
                this.Add(cPrefix188);

                // Index 188, prefix '964'.
                CCountryPrefix cPrefix189 = new CCountryPrefix();
                cPrefix189.CountryName = "Iraq";
                cPrefix189.Prefix = "964";
                cPrefix189.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Iraq.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Iraq.Width,
                                                               AlriMex.Properties.Resources.Iraq.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix189.FlagFilename = "Iraq.png";
                // Count is 189; four '96x' entries remain.
                this.Add(cPrefix189);

                // Index 189, prefix '965'.
                CCountryPrefix cPrefix190 = new CCountryPrefix();
                cPrefix190.CountryName = "Kuwait";
                cPrefix190.Prefix = "965";
                cPrefix190.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Kuwait.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Kuwait.Width,
                                                               AlriMex.Properties.Resources.Kuwait.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix190.FlagFilename = "Kuwait.png";
                // Count is 190; a throw in the Saudi Arabia block would keep these 190.
                this.Add(cPrefix190);

                // Index 190, prefix '966'. 'Saudi_Arabia' is the resource and file form of 'Saudi
                // Arabia'.
                CCountryPrefix cPrefix191 = new CCountryPrefix();
                cPrefix191.CountryName = "Saudi Arabia";
                cPrefix191.Prefix = "966";
                cPrefix191.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Saudi_Arabia.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Saudi_Arabia.Width,
                                                               AlriMex.Properties.Resources.Saudi_Arabia.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix191.FlagFilename = "Saudi_Arabia.png";
                // Count is 191; two '96x' entries remain.
                this.Add(cPrefix191);

                // Index 191, prefix '967'.
                CCountryPrefix cPrefix192 = new CCountryPrefix();
                cPrefix192.CountryName = "Yemen";
                cPrefix192.Prefix = "967";
                cPrefix192.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Yemen.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Yemen.Width,
                                                               AlriMex.Properties.Resources.Yemen.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix192.FlagFilename = "Yemen.png";
                // Count is 192; Yemen's flag is its own resource.
                this.Add(cPrefix192);

                // Index 192, prefix '968', closing the '96x' run; the next entry skips '969'.
                CCountryPrefix cPrefix193 = new CCountryPrefix();
                cPrefix193.CountryName = "Oman";
                cPrefix193.Prefix = "968";
                cPrefix193.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Oman.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Oman.Width,
                                                               AlriMex.Properties.Resources.Oman.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix193.FlagFilename = "Oman.png";
                // Count is 193; the '97x' run that follows uses '970' to '977'.
                this.Add(cPrefix193);

                // Index 193, prefix '970', opening the '97x' run. No two-digit entry is '97'.
                CCountryPrefix cPrefix194 = new CCountryPrefix();
                cPrefix194.CountryName = "Palestine";
                cPrefix194.Prefix = "970";
                cPrefix194.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Palestine.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Palestine.Width,
                                                               AlriMex.Properties.Resources.Palestine.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix194.FlagFilename = "Palestine.png";
                // Count is 194; a failure in the next block would leave these 194.
                this.Add(cPrefix194);

                // Index 194, prefix '971'. 'United_Arab_Emirates' joins three words with
                // underscores; CountryName starts with 'United' like two other entries.
                CCountryPrefix cPrefix195 = new CCountryPrefix();
                cPrefix195.CountryName = "United Arab Emirates";
                cPrefix195.Prefix = "971";
                cPrefix195.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.United_Arab_Emirates.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.United_Arab_Emirates.Width,
                                                               AlriMex.Properties.Resources.United_Arab_Emirates.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix195.FlagFilename = "United_Arab_Emirates.png";
                // Count is 195; three names now start with 'United': United States, United Kingdom
                // and this one.
                this.Add(cPrefix195);

                // Index 195, prefix '972'.
                CCountryPrefix cPrefix196 = new CCountryPrefix();
                cPrefix196.CountryName = "Israel";
                cPrefix196.Prefix = "972";
                cPrefix196.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Israel.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Israel.Width,
                                                               AlriMex.Properties.Resources.Israel.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix196.FlagFilename = "Israel.png";
                // Count is 196; Israel's resource and file name match CountryName exactly.
                this.Add(cPrefix196);

                // Index 196, prefix '973'.
                CCountryPrefix cPrefix197 = new CCountryPrefix();
                cPrefix197.CountryName = "Bahrain";
                cPrefix197.Prefix = "973";
                cPrefix197.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Bahrain.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Bahrain.Width,
                                                               AlriMex.Properties.Resources.Bahrain.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix197.FlagFilename = "Bahrain.png";
                // Count is 197; a throw in the Qatar block would keep these 197.
                this.Add(cPrefix197);

                // Index 197, prefix '974'.
                CCountryPrefix cPrefix198 = new CCountryPrefix();
                cPrefix198.CountryName = "Qatar";
                cPrefix198.Prefix = "974";
                cPrefix198.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Qatar.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Qatar.Width,
                                                               AlriMex.Properties.Resources.Qatar.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix198.FlagFilename = "Qatar.png";
                // Count is 198; three '97x' entries remain.
                this.Add(cPrefix198);

                // Index 198, prefix '975'.
                CCountryPrefix cPrefix199 = new CCountryPrefix();
                cPrefix199.CountryName = "Bhutan";
                cPrefix199.Prefix = "975";
                cPrefix199.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Bhutan.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Bhutan.Width,
                                                               AlriMex.Properties.Resources.Bhutan.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix199.FlagFilename = "Bhutan.png";
                // Count is 199; Bhutan's flag is its own resource.
                this.Add(cPrefix199);

                // Index 199, prefix '976'.
                CCountryPrefix cPrefix200 = new CCountryPrefix();
                cPrefix200.CountryName = "Mongolia";
                cPrefix200.Prefix = "976";
                cPrefix200.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Mongolia.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Mongolia.Width,
                                                               AlriMex.Properties.Resources.Mongolia.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix200.FlagFilename = "Mongolia.png";
                // Count is 200; Mongolia is the 200th entry added.
                this.Add(cPrefix200);

                // Index 200, prefix '977', closing the '97x' run; the next entry jumps to '992'.
                CCountryPrefix cPrefix201 = new CCountryPrefix();
                cPrefix201.CountryName = "Nepal";
                cPrefix201.Prefix = "977";
                cPrefix201.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Nepal.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Nepal.Width,
                                                               AlriMex.Properties.Resources.Nepal.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix201.FlagFilename = "Nepal.png";
                // Count is 201; a failure in the Tajikistan block would leave these 201.
                this.Add(cPrefix201);

                // Index 201, prefix '992', opening the '99x' entries '992' to '996' and '998'. No
                // two-digit entry is '99'.
                CCountryPrefix cPrefix202 = new CCountryPrefix();
                cPrefix202.CountryName = "Tajikistan";
                cPrefix202.Prefix = "992";
                cPrefix202.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Tajikistan.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Tajikistan.Width,
                                                               AlriMex.Properties.Resources.Tajikistan.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix202.FlagFilename = "Tajikistan.png";
                // Count is 202; five three-digit entries remain.
                this.Add(cPrefix202);

                // Index 202, prefix '993'.
                CCountryPrefix cPrefix203 = new CCountryPrefix();
                cPrefix203.CountryName = "Turkmenistan";
                cPrefix203.Prefix = "993";
                cPrefix203.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Turkmenistan.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Turkmenistan.Width,
                                                               AlriMex.Properties.Resources.Turkmenistan.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix203.FlagFilename = "Turkmenistan.png";
                // Count is 203; Turkmenistan's resource and file name match CountryName exactly.
                this.Add(cPrefix203);

                // Index 203, prefix '994'.
                CCountryPrefix cPrefix204 = new CCountryPrefix();
                cPrefix204.CountryName = "Azerbaijan";
                cPrefix204.Prefix = "994";
                cPrefix204.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Azerbaijan.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Azerbaijan.Width,
                                                               AlriMex.Properties.Resources.Azerbaijan.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix204.FlagFilename = "Azerbaijan.png";
                // Count is 204; a throw in the Georgia block would keep these 204.
                this.Add(cPrefix204);

                // Index 204, prefix '995'.
                CCountryPrefix cPrefix205 = new CCountryPrefix();
                cPrefix205.CountryName = "Georgia";
                cPrefix205.Prefix = "995";
                cPrefix205.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Georgia.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Georgia.Width,
                                                               AlriMex.Properties.Resources.Georgia.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix205.FlagFilename = "Georgia.png";
                // Count is 205; two '99x' entries remain.
                this.Add(cPrefix205);

                // Index 205, prefix '996'; the next entry skips '997'.
                CCountryPrefix cPrefix206 = new CCountryPrefix();
                cPrefix206.CountryName = "Kyrgyzstan";
                cPrefix206.Prefix = "996";
                cPrefix206.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Kyrgyzstan.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Kyrgyzstan.Width,
                                                               AlriMex.Properties.Resources.Kyrgyzstan.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix206.FlagFilename = "Kyrgyzstan.png";
                // Count is 206; Kyrgyzstan's flag is its own resource.
                this.Add(cPrefix206);

                // Index 206, prefix '998', the last three-digit entry.
                CCountryPrefix cPrefix207 = new CCountryPrefix();
                cPrefix207.CountryName = "Uzbekistan";
                cPrefix207.Prefix = "998";
                cPrefix207.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Uzbekistan.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Uzbekistan.Width,
                                                               AlriMex.Properties.Resources.Uzbekistan.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix207.FlagFilename = "Uzbekistan.png";
                // Count is 207, closing the three-digit block that spans indices 47 to 206.
                this.Add(cPrefix207);

                // Index 207 opens the four-digit block of 20 entries, '1242' to '1876'. Each
                // starts with '1', so for a number like '12425551234' a starts-with test is true
                // for Canada, the United States and this entry; only the longest match, '1242',
                // picks this one.
                CCountryPrefix cPrefix208 = new CCountryPrefix();
                cPrefix208.CountryName = "Bahamas";
                cPrefix208.Prefix = "1242";
                cPrefix208.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Bahamas.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Bahamas.Width,
                                                               AlriMex.Properties.Resources.Bahamas.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix208.FlagFilename = "Bahamas.png";
                // Count is 208. In ordinal string order '1242' would sort right after '1', yet
                // here it sits after '998', because blocks follow prefix length first.
                this.Add(cPrefix208);

                // Index 208, prefix '1246'. It shares its first three digits '124' with the entry
                // before.
                CCountryPrefix cPrefix209 = new CCountryPrefix();
                cPrefix209.CountryName = "Barbados";
                cPrefix209.Prefix = "1246";
                cPrefix209.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Barbados.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Barbados.Width,
                                                               AlriMex.Properties.Resources.Barbados.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix209.FlagFilename = "Barbados.png";
                // Count is 209; a failure in the Anguilla block would leave these 209.
                this.Add(cPrefix209);

                // Index 209, prefix '1264'.
                CCountryPrefix cPrefix210 = new CCountryPrefix();
                cPrefix210.CountryName = "Anguilla";
                cPrefix210.Prefix = "1264";
                cPrefix210.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Anguilla.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Anguilla.Width,
                                                               AlriMex.Properties.Resources.Anguilla.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix210.FlagFilename = "Anguilla.png";
                // Count is 210; Anguilla's resource and file name match CountryName exactly.
                this.Add(cPrefix210);

                // Index 210, prefix '1268'. 'Antigua_and_Barbuda' joins three words with
                // underscores.
                CCountryPrefix cPrefix211 = new CCountryPrefix();
                cPrefix211.CountryName = "Antigua and Barbuda";
                cPrefix211.Prefix = "1268";
                cPrefix211.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Antigua_and_Barbuda.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Antigua_and_Barbuda.Width,
                                                               AlriMex.Properties.Resources.Antigua_and_Barbuda.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix211.FlagFilename = "Antigua_and_Barbuda.png";
                // Count is 211; a throw in the next block would keep these 211.
                this.Add(cPrefix211);

                // Index 211, prefix '1284'. CountryName 'British Virgin Islands' ends with 'Virgin
                // Islands', like the next entry's name.
                CCountryPrefix cPrefix212 = new CCountryPrefix();
                cPrefix212.CountryName = "British Virgin Islands";
                cPrefix212.Prefix = "1284";
                cPrefix212.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.British_Virgin_Islands.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.British_Virgin_Islands.Width,
                                                               AlriMex.Properties.Resources.British_Virgin_Islands.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix212.FlagFilename = "British_Virgin_Islands.png";
                // Count is 212; a contains search for 'Virgin Islands' matches this entry and the
                // next.
                this.Add(cPrefix212);

                // Index 212, prefix '1340'. CountryName starts with 'United States', the name at
                // index 1, so a starts-with search on that name matches both.
                CCountryPrefix cPrefix213 = new CCountryPrefix();
                cPrefix213.CountryName = "United States Virgin Islands";
                cPrefix213.Prefix = "1340";
                cPrefix213.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.United_States_Virgin_Islands.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.United_States_Virgin_Islands.Width,
                                                               AlriMex.Properties.Resources.United_States_Virgin_Islands.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix213.FlagFilename = "United_States_Virgin_Islands.png";
                // Count is 213; 'United_States_Virgin_Islands.png' follows the underscore form of
                // the resource name.
                this.Add(cPrefix213);

                // Index 213, prefix '1345'; it shares '134' with the entry before.
                CCountryPrefix cPrefix214 = new CCountryPrefix();
                cPrefix214.CountryName = "Cayman Islands";
                cPrefix214.Prefix = "1345";
                cPrefix214.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Cayman_Islands.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Cayman_Islands.Width,
                                                               AlriMex.Properties.Resources.Cayman_Islands.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix214.FlagFilename = "Cayman_Islands.png";
                // Count is 214; a failure in the Bermuda block would leave these 214.
                this.Add(cPrefix214);

                // Index 214, prefix '1441'.
                CCountryPrefix cPrefix215 = new CCountryPrefix();
                cPrefix215.CountryName = "Bermuda";
                cPrefix215.Prefix = "1441";
                cPrefix215.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Bermuda.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Bermuda.Width,
                                                               AlriMex.Properties.Resources.Bermuda.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix215.FlagFilename = "Bermuda.png";
                // Count is 215; Bermuda's flag is its own resource.
                this.Add(cPrefix215);

                // Index 215, prefix '1473'.
                CCountryPrefix cPrefix216 = new CCountryPrefix();
                cPrefix216.CountryName = "Grenada";
                cPrefix216.Prefix = "1473";
                cPrefix216.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Grenada.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Grenada.Width,
                                                               AlriMex.Properties.Resources.Grenada.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix216.FlagFilename = "Grenada.png";
                // Count is 216; a throw in the next block would keep these 216.
                this.Add(cPrefix216);

                // Index 216, prefix '1649'. 'Turks_and_Caicos_Islands' joins four words with
                // underscores.
                CCountryPrefix cPrefix217 = new CCountryPrefix();
                cPrefix217.CountryName = "Turks and Caicos Islands";
                cPrefix217.Prefix = "1649";
                cPrefix217.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Turks_and_Caicos_Islands.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Turks_and_Caicos_Islands.Width,
                                                               AlriMex.Properties.Resources.Turks_and_Caicos_Islands.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix217.FlagFilename = "Turks_and_Caicos_Islands.png";
                // Count is 217; ten four-digit entries remain.
                this.Add(cPrefix217);

                // Index 217, prefix '1664'.
                CCountryPrefix cPrefix218 = new CCountryPrefix();
                cPrefix218.CountryName = "Montserrat";
                cPrefix218.Prefix = "1664";
                cPrefix218.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Montserrat.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Montserrat.Width,
                                                               AlriMex.Properties.Resources.Montserrat.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix218.FlagFilename = "Montserrat.png";
                // Count is 218; Montserrat's resource and file name match CountryName exactly.
                this.Add(cPrefix218);

                // Index 218, prefix '1670'. The next entry, '1671', differs only in the last
                // digit, so both match a number starting '167' until the fourth digit decides.
                CCountryPrefix cPrefix219 = new CCountryPrefix();
                cPrefix219.CountryName = "Northern Mariana Islands";
                cPrefix219.Prefix = "1670";
                cPrefix219.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Northern_Mariana_Islands.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Northern_Mariana_Islands.Width,
                                                               AlriMex.Properties.Resources.Northern_Mariana_Islands.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix219.FlagFilename = "Northern_Mariana_Islands.png";
                // Count is 219; a failure in the Guam block would leave these 219.
                this.Add(cPrefix219);

                // Index 219, prefix '1671'.
                CCountryPrefix cPrefix220 = new CCountryPrefix();
                cPrefix220.CountryName = "Guam";
                cPrefix220.Prefix = "1671";
                cPrefix220.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Guam.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Guam.Width,
                                                               AlriMex.Properties.Resources.Guam.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix220.FlagFilename = "Guam.png";
                // Count is 220; Guam's flag is its own resource.
                this.Add(cPrefix220);

                // Index 220, prefix '1684'. CountryName 'American Samoa' contains 'Samoa', the
                // name at index 170.
                CCountryPrefix cPrefix221 = new CCountryPrefix();
                cPrefix221.CountryName = "American Samoa";
                cPrefix221.Prefix = "1684";
                cPrefix221.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.American_Samoa.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.American_Samoa.Width,
                                                               AlriMex.Properties.Resources.American_Samoa.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix221.FlagFilename = "American_Samoa.png";
                // Count is 221; 'American_Samoa.png' follows the underscore form.
                this.Add(cPrefix221);

                // Index 221, prefix '1758'. CountryName starts with 'Saint', like three other
                // entries.
                CCountryPrefix cPrefix222 = new CCountryPrefix();
                cPrefix222.CountryName = "Saint Lucia";
                cPrefix222.Prefix = "1758";
                cPrefix222.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Saint_Lucia.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Saint_Lucia.Width,
                                                               AlriMex.Properties.Resources.Saint_Lucia.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix222.FlagFilename = "Saint_Lucia.png";
                // Count is 222; a throw in the Dominica block would keep these 222.
                this.Add(cPrefix222);

                // Index 222, prefix '1767'.
                CCountryPrefix cPrefix223 = new CCountryPrefix();
                cPrefix223.CountryName = "Dominica";
                cPrefix223.Prefix = "1767";
                cPrefix223.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Dominica.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Dominica.Width,
                                                               AlriMex.Properties.Resources.Dominica.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix223.FlagFilename = "Dominica.png";
                // Count is 223; Dominica's resource and file name match CountryName exactly.
                this.Add(cPrefix223);

                // Index 223, prefix '1784'. The resource name 'Saint_Vincent_and_the_Grenadines'
                // joins five words with underscores.
                CCountryPrefix cPrefix224 = new CCountryPrefix();
                cPrefix224.CountryName = "Saint Vincent and the Grenadines";
                cPrefix224.Prefix = "1784";
                cPrefix224.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Saint_Vincent_and_the_Grenadines.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Saint_Vincent_and_the_Grenadines.Width,
                                                               AlriMex.Properties.Resources.Saint_Vincent_and_the_Grenadines.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix224.FlagFilename = "Saint_Vincent_and_the_Grenadines.png";
                // Count is 224; three four-digit entries remain.
                this.Add(cPrefix224);

                // Index 224, prefix '1868'. The next entry, '1869', differs only in the last
                // digit.
                CCountryPrefix cPrefix225 = new CCountryPrefix();
                cPrefix225.CountryName = "Trinidad and Tobago";
                cPrefix225.Prefix = "1868";
                cPrefix225.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Trinidad_and_Tobago.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Trinidad_and_Tobago.Width,
                                                               AlriMex.Properties.Resources.Trinidad_and_Tobago.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix225.FlagFilename = "Trinidad_and_Tobago.png";
                // Count is 225; a failure in the Saint Kitts block would leave these 225.
                this.Add(cPrefix225);

                // Index 225, prefix '1869'. 'Saint_Kitts_and_Nevis' joins four words with
                // underscores.
                CCountryPrefix cPrefix226 = new CCountryPrefix();
                cPrefix226.CountryName = "Saint Kitts and Nevis";
                cPrefix226.Prefix = "1869";
                cPrefix226.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Saint_Kitts_and_Nevis.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Saint_Kitts_and_Nevis.Width,
                                                               AlriMex.Properties.Resources.Saint_Kitts_and_Nevis.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix226.FlagFilename = "Saint_Kitts_and_Nevis.png";
                // Count is 226; one entry remains.
                this.Add(cPrefix226);

                // Index 226, prefix '1876', the last entry and the highest four-digit prefix.
                CCountryPrefix cPrefix227 = new CCountryPrefix();
                cPrefix227.CountryName = "Jamaica";
                cPrefix227.Prefix = "1876";
                cPrefix227.Flag = createBitmapSourceFromHBitmap(AlriMex.Properties.Resources.Jamaica.GetHbitmap(),
                                                               IntPtr.Zero, new System.Windows.Int32Rect(0, 0, AlriMex.Properties.Resources.Jamaica.Width,
                                                               AlriMex.Properties.Resources.Jamaica.Height), System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                cPrefix227.FlagFilename = "Jamaica.png";
                // Count is 227 when no entry throws; this is the final Add, and after it the try
                // ends and the constructor returns.
                this.Add(cPrefix227);
            }
            catch (Exception)
            {
            }
        }//ctor

        /// <summary>
        /// Declares the Win32 GDI function that frees a GDI object handle.
        /// createBitmapSourceFromHBitmap calls it on each handle that Bitmap.GetHbitmap made, since
        /// such handles are not freed by the garbage collector. Its bool result is not read.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);

        /// <summary>
        /// Copies the GDI bitmap into a BitmapSource, then deletes the handle that GetHbitmap created.
        /// </summary>
        private static BitmapSource createBitmapSourceFromHBitmap(IntPtr hBitmap, IntPtr palette, Int32Rect sourceRect, BitmapSizeOptions sizeOptions)
        {
            // The try/finally ties the handle's life to this one call: whether the conversion
            // returns or throws, the handle is deleted before control leaves, and any exception
            // still travels on to the constructor's catch, which then ends the fill.
            try
            {
                // The WPF interop call copies the pixels inside sourceRect from the GDI bitmap
                // into a new BitmapSource; palette and sizeOptions pass through unchanged, so the
                // caller's IntPtr.Zero and FromEmptyOptions decide the result.
                return System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(hBitmap, palette, sourceRect, sizeOptions);
            }
            finally
            {
                // Runs only after the copy above has finished, so the returned BitmapSource no
                // longer needs the handle; deleting it before the copy would leave the conversion
                // reading a freed handle.
                DeleteObject(hBitmap);
            }
        }
    }// CCountryPrefixCollection

}//namespace
