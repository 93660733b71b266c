/*
 * Keeps a Lucene full-text index of contacts in a "ContactIndex" folder under the data path, and
 * searches it for person GUIDs. Directory rebuilds every contact of one directory from the
 * database, and Contact rebuilds a single contact; both go through GetDocumentFromDBContact and
 * then dispose the writer, so the lazy Writer property makes a fresh one next time. Search turns
 * the user's words into substring wildcard terms and hands them to _Search. _Search filters hits
 * by directory and by owner (the user or the public directory) through the lazily reopened Reader.
 * Indexed text and query text both go through NormalizeStringWithSpecialChars, so accented and
 * plain spellings match.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using TWS_Constants;
using SelleNia;
using TWS_Database;
using Lucene.Net.Analysis;
using Lucene.Net.Analysis.Core;
using Lucene.Net.Documents;
using Lucene.Net.Index;
using Lucene.Net.QueryParsers.Classic;
using Lucene.Net.Search;
using Lucene.Net.Store;
using Lucene.Net.Util;
using Directory = Lucene.Net.Store.Directory;
using Query = Lucene.Net.Search.Query;
using Version = Lucene.Net.Util.LuceneVersion;
using TWS_Logger;

namespace EvlaNex
{
    public class CFullTextIndexer
    {
        #region Private Members

        private Version _version;
        /// <summary>
        /// Used as the owner of contacts that have no owner, and always accepted by the owner
        /// filter in _Search, so such contacts are visible to every user.
        /// </summary>
        private string _guidPublicDirectory;

        private Directory _directory;
        /// <summary>
        /// KeywordAnalyzer turns a whole field value into one token, so "john doe acme" is one
        /// term; word matches within it rely on the *word* wildcards built in Search.
        /// </summary>
        private Analyzer _analyzer;

        private IndexReader _reader;
        private IndexWriter _writer;
        private bool _updateReader;

        #endregion

        #region Private Methods

        /// <summary>
        /// Opens a reader lazily once an index exists, and returns null before that. Each later
        /// access swaps in a reader for newer commits.
        /// </summary>
        private IndexReader Reader
        {
            get
            {
                lock (typeof(CFullTextIndexer))
                {
                    if (_reader == null && DirectoryReader.IndexExists(_directory))
                    {
                        // IndexExists is false until the first commit, so no search can run before
                        // the first indexing call.
                        _reader = DirectoryReader.Open(_directory);
                    }
                    else if (_reader != null)
                    {
                        // Reopen returns a reader that reflects the latest commits, of this
                        // program's writer or of another program's on the shared data folder.
                        _reader = DirectoryReader.OpenIfChanged((DirectoryReader)_reader) ?? _reader;
                    }

                    _updateReader = false;

                    return _reader;
                }
            }
        }

        /// <summary>
        /// Created on demand; Directory and Contact dispose it and set it to null, so the next
        /// access builds a new writer on the same folder.
        /// </summary>
        private IndexWriter Writer
        {
            get
            {
                if (_writer == null)
                {
                    _writer = new IndexWriter(_directory, new IndexWriterConfig(_version, _analyzer));
                }

                return _writer;
            }
        }

        #endregion

        #region Constructor and Destructor

        /// <summary>
        /// The folder is opened here but nothing is written until the first Directory or Contact
        /// call.
        /// </summary>
        public CFullTextIndexer()
        {
            _version = Version.LUCENE_48;
            _guidPublicDirectory = CConst.GUID_PUBLICDIRECTORY;

            string pathIndex = CContext.DataPath + Path.DirectorySeparatorChar + "ContactIndex";
            _directory = FSDirectory.Open(new DirectoryInfo(pathIndex));
            _analyzer = new KeywordAnalyzer();

            AppDomain.CurrentDomain.ProcessExit +=
                CurrentDomainOnProcessExit;
        }

        private void CurrentDomainOnProcessExit(object sender, EventArgs eventArgs)
        {
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Re-indexes one directory. Its old documents are deleted and committed first, then every
        /// contact in the database with that directory GUID is added again and committed.
        /// </summary>
        public void Directory(string guidDirectory)
        {
            // guidDirectory is indexed as a single keyword token, so this exact term matches every
            // document of the directory.
            Writer.DeleteDocuments(new Term("guidDirectory", guidDirectory));
            Writer.ForceMerge(1);
            Writer.Commit();

            var contacts = from c in CContext.Database.Queryable<CContact>()
                           where c.DirectoryInfos.DirectoryGuid == guidDirectory
                           select c;

            // Contacts whose document could not be built (null) are skipped, and the others are
            // still indexed.
            foreach (CContact contact in contacts)
            {
                Document doc = GetDocumentFromDBContact(contact);
                if (doc != null)
                {
                    Writer.AddDocument(doc);
                }
            }

            // Commit before merging, then merge everything into one segment before the writer is
            // closed.
            Writer.Commit();
            Writer.ForceMerge(1);
            // The writer is closed after each update, so the next one (of this program or of
            // another program on the shared data folder) starts from the last commit.
            Writer.Dispose();
            _writer = null;

            _updateReader = true;
        }

        /// <summary>
        /// Re-indexes one contact. The delete is committed even when the contact is gone from the
        /// database, so a deleted contact also leaves the index.
        /// </summary>
        public void Contact(string guidContact)
        {
            Writer.DeleteDocuments(new Term("guidContact", guidContact));
            Writer.Commit();

            CContact contact = (from c in CContext.Database.Queryable<CContact>()
                                where c.Guid == guidContact
                                select c).FirstOrDefault();

            if (contact != null)
            {
                Document doc = GetDocumentFromDBContact(contact);
                if (doc != null)
                {
                    Writer.AddDocument(doc);
                    Writer.Commit();

                    _updateReader = true;
                }
            }

            // The writer is disposed in every branch, including when nothing was added.
            Writer.Dispose();
            _writer = null;
        }

        /// <summary>
        /// Builds the index document of one contact. Any exception is logged and gives null, which
        /// both callers treat as "skip this contact".
        /// </summary>
        private Document GetDocumentFromDBContact(CContact contact)
        {
            try
            {
                string searchString = contact.Firstname + " " + contact.Lastname + " " + contact.Company;
                // The username is only added for users with a non-empty username.
                if (contact.IsUser && contact.UserInfos != null && !String.IsNullOrEmpty(contact.UserInfos.Username))
                {
                    searchString += " " + contact.UserInfos.Username;
                }

                // This string holds names, username, addresses, custom values and emails, and is
                // the field searched in advanced mode.
                string normalizedNumbers = GetSearchAbleNumbersString(contact);

                string reverses = string.Empty;

                string guidOwner = String.IsNullOrWhiteSpace(contact.DirectoryInfos.OwnerGuid)
                    ? _guidPublicDirectory
                    : contact.DirectoryInfos.OwnerGuid;

                if (contact.DirectoryInfos != null && contact.DirectoryInfos.Reverses != null)
                {
                    reverses = String.Join(" ", contact.DirectoryInfos.Reverses);
                }

                // Parentheses become spaces after normalization. Example: "Jörg (Sales)" becomes
                // "jorg  sales ".
                searchString = Regex.Replace(NormalizeStringWithSpecialChars(searchString), @"\(|\)", " ");
                normalizedNumbers = Regex.Replace(NormalizeStringWithSpecialChars(normalizedNumbers), @"\(|\)", " ");
                // The reverses text is not passed through NormalizeStringWithSpecialChars, only
                // stripped of parentheses.
                reverses = Regex.Replace(reverses, @"\(|\)", " ");

                Document output = new Document();

                // The GUID fields are stored so _Search and Search can read them back. guidContact
                // is matched exactly when Contact deletes.
                output.Add(new Field("guidContact", contact.Guid, Lucene.Net.Documents.Field.Store.YES,
                    Field.Index.NOT_ANALYZED));
                output.Add(new Field("guidPerson", contact.PersonGuid, Lucene.Net.Documents.Field.Store.YES,
                    Field.Index.NOT_ANALYZED));
                // Owner and directory fields are single keyword tokens, so the filter in _Search
                // matches whole GUIDs.
                output.Add(new Field("guidOwner", guidOwner, Lucene.Net.Documents.Field.Store.YES,
                    Field.Index.ANALYZED));
                output.Add(new Field("guidDirectory", contact.DirectoryInfos.DirectoryGuid, Lucene.Net.Documents.Field.Store.YES,
                    Field.Index.ANALYZED));

                // Stored and indexed as one trimmed token per field (see _analyzer).
                output.Add(new Field("searchableText", searchString.Trim(), Lucene.Net.Documents.Field.Store.YES,
                    Field.Index.ANALYZED));
                output.Add(new Field("normalizedNumbers", normalizedNumbers.Trim(), Lucene.Net.Documents.Field.Store.YES,
                    Field.Index.ANALYZED));
                output.Add(new Field("numbers", reverses.Trim(), Lucene.Net.Documents.Field.Store.YES,
                    Field.Index.ANALYZED));

                return output;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Joins every non-blank value of the contact with spaces. Null or blank entries in the
        /// three lists are skipped. An exception is logged and the values gathered so far are still
        /// returned.
        /// </summary>
        private string GetSearchAbleNumbersString(CContact contact)
        {
            List<string> numbers = new List<string>();
            try
            {
                // A null contact gives an empty string.
                if (contact == null)
                    return String.Empty;

                // Add the username for user searches
                if (contact.IsUser && contact.UserInfos != null && !String.IsNullOrEmpty(contact.UserInfos.Username))
                {
                    numbers.Add(contact.UserInfos.Username);
                }

                // Add the names and all values of this contact
                numbers.Add(contact.Firstname);
                numbers.Add(contact.Lastname);
                numbers.Add(contact.Company);

                if (contact.Addresses != null)
                {
                    foreach (CContactInfo number in contact.Addresses)
                    {
                        if (number != null && !String.IsNullOrWhiteSpace(number.Value))
                        {
                            numbers.Add(number.Value);
                        }
                    }
                }

                if (contact.Customs != null)
                {
                    foreach (CContactInfo number in contact.Customs)
                    {
                        if (number != null && !String.IsNullOrWhiteSpace(number.Value))
                        {
                            numbers.Add(number.Value);
                        }
                    }
                }

                if (contact.Emails != null)
                {
                    foreach (CContactInfo number in contact.Emails)
                    {
                        if (number != null && !String.IsNullOrWhiteSpace(number.Value))
                        {
                            numbers.Add(number.Value);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }

            return String.Join(" ", numbers.ToArray());
        }

        /// <summary>
        /// Runs the query only over documents whose guidDirectory is one of guidsDirectories and
        /// whose owner is guidFile or the public directory. Returns an empty list when no index
        /// exists yet.
        /// </summary>
        private List<Document> _Search(string guidFile, string[] guidsDirectories, Query query)
        {
            List<Document> output = new List<Document>();

            if (Reader != null)
            {
                IndexSearcher fileSearcher = new IndexSearcher(Reader);
                // The classic parser splits on whitespace, so "g1 g2" gives two terms joined by
                // OR, meaning any listed directory matches.
                QueryParser fileParser = new QueryParser(_version, "guidDirectory", _analyzer);

                // Query Directories
                Query directorysQuery = fileParser.Parse(String.Join(" ", guidsDirectories));

                // Query Owner
                QueryParser ownerParser = new QueryParser(_version, "guidOwner", _analyzer);
                Query ownerQuery = ownerParser.Parse(guidFile + " " + _guidPublicDirectory);

                // Combine Directory and Owner in a Boolean Query
                BooleanQuery bQuery = new BooleanQuery();
                // Both clauses are MUST: a document needs a listed directory and an allowed owner.
                bQuery.Add(directorysQuery, Occur.MUST);
                bQuery.Add(ownerQuery, Occur.MUST);

                // Use query as filter
                QueryWrapperFilter filter = new QueryWrapperFilter(bQuery);
                // Max(1, MaxDoc) asks for every possible hit while keeping the count above zero
                // for an empty index.
                TopDocs fileHits = fileSearcher.Search(query, filter, Math.Max(1, Reader.MaxDoc));

                foreach (ScoreDoc match in fileHits.ScoreDocs)
                {
                    Document doc = fileSearcher.Doc(match.Doc);
                    output.Add(doc);
                }

            }

            return output;
        }

        /// <summary>
        /// Returns the distinct guidPerson values of matching contacts. Advanced mode searches the
        /// normalizedNumbers field instead of searchableText; both modes also search "numbers". Any
        /// exception is logged and null is returned.
        /// </summary>
        public List<string> Search(string guidUser, string[] guidsDirectories, string search, string guidDomain, bool advanced = false, bool searchUsingStartWith = false)
        {
            CLogger.Info("Start search with parameters {0} {1} {2} {3} {4}",
                guidUser,
                guidsDirectories != null ? guidsDirectories.Length : -1,
                search,
                guidDomain,
                advanced);
            try
            {
                // Define Search Fields
                MultiFieldQueryParser queryParser =
                    new MultiFieldQueryParser(_version, new string[]{
                        advanced? "normalizedNumbers": "searchableText", 
                        "numbers" }, _analyzer);

                // Enable Wildcard Support
                queryParser.AllowLeadingWildcard = true;
                // Wildcard terms are not analyzed, so they are lowercased here to match the
                // lowercased indexed text.
                queryParser.LowercaseExpandedTerms = true;

                // Define AND Queries
                queryParser.DefaultOperator = Operator.AND;

                // Collects normalized forms of numeric words in advanced mode for a second search,
                // whose hits are added to the first.
                List<string> canStartWith = new List<string>();

                string[] splitted = search.Trim().Split(new char[] { ' ' },
                    StringSplitOptions.RemoveEmptyEntries);

                // The dialing plan gives InternalReverseLength, the digit count that marks a word
                // as a number to normalize.
                var plan = CContext.Controllers.DialingPlan.GetByDomain(guidDomain, false);

                for (int i = 0; i < splitted.Length; i++)
                {
                    // Example with InternalReverseLength 3: "123" matches ^[0-9]{3}$, but "1234"
                    // and "12a" do not. In advanced mode "123" stays as typed for the first
                    // search, and its normalized form goes to the second search.
                    if (advanced && Regex.IsMatch(splitted[i], @"^[0-9]{" + plan.InternalReverseLength + @"}$"))
                    {
                        canStartWith.Add(CContext.Controllers.DialingPlan.NormalizeNumberForReverse(guidDomain, splitted[i]));
                    }                    
                    else if (Regex.IsMatch(splitted[i], @"^[0-9]{" + plan.InternalReverseLength + @"}$"))
                    {
                        // Outside advanced mode the number is replaced in place, so only its
                        // normalized form is searched.
                        splitted[i] = CContext.Controllers.DialingPlan.NormalizeNumberForReverse(guidDomain, splitted[i]);
                    }
                }
                
                // Each word becomes *word*, a substring match within the single-token field. With
                // DefaultOperator AND, every word must occur. Example: "jo ac" matches "john doe
                // acme".
                List<string> parts = splitted.Select(d => '*' + d + '*').ToList();

                if (searchUsingStartWith)
                {
                    // Only the first word becomes a prefix match: "jo" turns into "jo*", so the
                    // value must begin with it.
                    parts[0] = splitted[0] + '*';
                }

                string queryText = String.Join(" ", parts);
                // Normalized after the wildcards are added, the same way as the indexed text, so
                // "Müller" finds "muller".
                queryText = NormalizeStringWithSpecialChars(queryText);

                // Parse Query
                Query query = queryParser.Parse(queryText);

                // Search in Local and Public Directory
                List<Document> result1 = _Search(guidUser, guidsDirectories, query);

                // Distinct results in local and public directory because of duplicates and normalize guidPersons
                List<string> resultText = result1.Select(r => r.Get("guidPerson")).Distinct().ToList();

                // Search again only for advanced searches and canStartWith contents numbers
                if(advanced && canStartWith.Count > 0)
                {
                    // The second query joins the normalized numbers with AND as well, so all of
                    // them must match one document.
                    queryText = String.Join(" ",
                    canStartWith.Select(d => '*' + d + '*'));
                    queryText = NormalizeStringWithSpecialChars(queryText);

                    // Parse Query
                    query = queryParser.Parse(queryText);

                    // Search in Local and Public Directory
                    List<Document> result2 = _Search(guidUser, guidsDirectories, query);

                    // Distinct results in local and public directory because of duplicates and normalize guidPersons
                    List<string> resultText2 = result2.Select(r => r.Get("guidPerson")).Distinct().ToList();

                    // Combine result with definitive match results
                    resultText = resultText.Union(resultText2).ToList();

                }

                return resultText;
            }
            catch (Exception ex)
            {
                // Callers get null on failure, and an empty list when nothing matched.
                CLogger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Lowercases the text and replaces the listed accented letters with plain ones. Example:
        /// "Straße Ångel" gives "strasse angel" because lowercasing runs first. Null is returned
        /// unchanged.
        /// </summary>
        private string NormalizeStringWithSpecialChars(string input)
        {
            if (input != null)
            {
                input = input.ToLower();
                input = input.Replace("ä", "a");
                input = input.Replace("á", "a");
                input = input.Replace("à", "a");
                input = input.Replace("ö", "o");
                input = input.Replace("ó", "o");
                input = input.Replace("ò", "o");
                input = input.Replace("ô", "o");
                input = input.Replace("õ", "o");
                input = input.Replace("ő", "o");
                input = input.Replace("ø", "o");
                input = input.Replace("é", "e");
                input = input.Replace("è", "e");
                input = input.Replace("ê", "e");
                input = input.Replace("ë", "e");
                input = input.Replace("í", "i");
                input = input.Replace("ì", "i");
                input = input.Replace("ĩ", "i");
                input = input.Replace("î", "i");
                input = input.Replace("ī", "i");
                input = input.Replace("ã", "a");
                input = input.Replace("â", "a");
                input = input.Replace("å", "a");
                input = input.Replace("ā", "a");
                input = input.Replace("ą", "a");
                input = input.Replace("Ǎ", "a");
                input = input.Replace("ú", "u");
                input = input.Replace("ù", "u");
                input = input.Replace("ü", "u");
                input = input.Replace("û", "u");
                input = input.Replace("ū", "u");
                input = input.Replace("ň", "n");
                input = input.Replace("ñ", "n");
                input = input.Replace("ĳ", "ij");
                // Multi-letter replacements like this one and "ĳ" make the output longer than the
                // input.
                input = input.Replace("ß", "ss");
                input = input.Replace("ł", "l");
                input = input.Replace("ÿ", "y");
                input = input.Replace("ç", "c");
                input = input.Replace("ž", "z");
            }

            return input;
        }

        #endregion
    }
}
