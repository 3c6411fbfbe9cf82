/*
 * Builds a fixed, in-memory table of 66 Book objects once per process and exposes it through the
 * static Books property as one shared ArrayList. For each book, the static constructor creates a
 * Book from a name string, calls AddChapter once per chapter with a Chapter built from one
 * integer, then passes the finished Book to AddBook, which appends it to sBooks. Because every
 * step appends, a book's position in Books equals the order of its block here: the first block is
 * Books[0] and the last is Books[65]. No member rebuilds, clears or reorders the list. The only
 * shared state is sBooks, filled during type initialization and reachable afterwards by any caller
 * of Books.
 */
using System.Collections;

namespace EvraLix.FlipShow
{
	/// <summary>
	/// this is the canon class for my programme.  It has the 66 books of the bible and the verses in those books.
	/// </summary>
	class Canon
	{
		/// <summary>
		/// Stores the books as untyped object elements, so a reader has to cast each item to Book,
		/// and an element of any other type causes InvalidCastException at that cast. The field is
		/// assigned once, in the static constructor, and never reassigned. The reference that Books
		/// hands out therefore stays the same for the life of the process, although its contents
		/// can still change through that reference.
		/// </summary>
		private static ArrayList sBooks;

		/// <summary>
		/// static constructor that creates and fills the arrayList of books.
		/// </summary>
		static Canon()
		{
			// This line must stay first in the constructor. AddBook uses sBooks with no null
			// check, so any AddBook placed above it would throw NullReferenceException inside the
			// type initializer. That surfaces as TypeInitializationException on every later use of
			// Canon, and Canon stays unusable for the rest of the process. The runtime runs this
			// constructor once, before the first read of Books, and only one thread runs it.
			// Across the whole table there are 66 AddBook calls and 1189 AddChapter calls.
			sBooks = new ArrayList();

			//Genesis
			Book lGenesis = new Book("Genesis");
			// Chapter receives only one number and no chapter index, and the trailing //n note is
			// a label the code never reads. A chapter's place inside its book therefore comes only
			// from the order of these calls. Inserting, deleting or swapping a line shifts every
			// later chapter in the block, while the //n labels keep whatever text they had. The
			// same holds in all 66 blocks below.
			lGenesis.AddChapter(new Chapter(31));	//1
			lGenesis.AddChapter(new Chapter(25));	//2
			lGenesis.AddChapter(new Chapter(24));	//3
			lGenesis.AddChapter(new Chapter(26));	//4
			lGenesis.AddChapter(new Chapter(32));	//5
			lGenesis.AddChapter(new Chapter(22));	//6
			lGenesis.AddChapter(new Chapter(24));	//7
			lGenesis.AddChapter(new Chapter(22));	//8
			lGenesis.AddChapter(new Chapter(29));	//9
			lGenesis.AddChapter(new Chapter(32));	//10
			lGenesis.AddChapter(new Chapter(32));	//11
			lGenesis.AddChapter(new Chapter(20));	//12
			lGenesis.AddChapter(new Chapter(18));	//13
			lGenesis.AddChapter(new Chapter(24));	//14
			lGenesis.AddChapter(new Chapter(21));	//15
			lGenesis.AddChapter(new Chapter(16));	//16
			lGenesis.AddChapter(new Chapter(27));	//17
			lGenesis.AddChapter(new Chapter(33));	//18
			lGenesis.AddChapter(new Chapter(38));	//19
			lGenesis.AddChapter(new Chapter(18));	//20
			lGenesis.AddChapter(new Chapter(34));	//21
			lGenesis.AddChapter(new Chapter(24));	//22
			lGenesis.AddChapter(new Chapter(20));	//23
			// Chapter(67) is the largest value in the Genesis block. Added together, the 50 values
			// passed to Chapter here come to 1533: the running total is 56 after the first two
			// calls (31 + 25) and 1507 after the 49th. A sum of this kind is a quick check after
			// editing any single value.
			lGenesis.AddChapter(new Chapter(67));	//24
			lGenesis.AddChapter(new Chapter(34));	//25
			lGenesis.AddChapter(new Chapter(35));	//26
			lGenesis.AddChapter(new Chapter(46));	//27
			lGenesis.AddChapter(new Chapter(22));	//28
			lGenesis.AddChapter(new Chapter(35));	//29
			lGenesis.AddChapter(new Chapter(43));	//30
			lGenesis.AddChapter(new Chapter(55));	//31
			lGenesis.AddChapter(new Chapter(32));	//32
			lGenesis.AddChapter(new Chapter(20));	//33
			lGenesis.AddChapter(new Chapter(31));	//34
			lGenesis.AddChapter(new Chapter(29));	//35
			lGenesis.AddChapter(new Chapter(43));	//36
			lGenesis.AddChapter(new Chapter(36));	//37
			lGenesis.AddChapter(new Chapter(30));	//38
			lGenesis.AddChapter(new Chapter(23));	//39
			lGenesis.AddChapter(new Chapter(23));	//40
			lGenesis.AddChapter(new Chapter(57));	//41
			lGenesis.AddChapter(new Chapter(38));	//42
			lGenesis.AddChapter(new Chapter(34));	//43
			lGenesis.AddChapter(new Chapter(34));	//44
			lGenesis.AddChapter(new Chapter(28));	//45
			lGenesis.AddChapter(new Chapter(34));	//46
			lGenesis.AddChapter(new Chapter(31));	//47
			lGenesis.AddChapter(new Chapter(22));	//48
			lGenesis.AddChapter(new Chapter(33));	//49
			lGenesis.AddChapter(new Chapter(26));	//50
			// Genesis is the first AddBook call, so it becomes Books[0]. Every block follows the
			// same build, fill and append sequence, and all of a book's AddChapter calls come
			// before its AddBook call. The object is complete when it enters the list, and nothing
			// below touches it again through its local variable.
			AddBook(lGenesis);

			//Exodus
			Book lExodus = new Book("Exodus");
			// The Exodus block has 40 AddChapter calls whose values total 1213, with the running
			// sum reaching 335 after the 12th call (Chapter(51)). Its AddBook call is the second
			// one, so the book sits at Books[1].
			lExodus.AddChapter(new Chapter(22));	//1
			lExodus.AddChapter(new Chapter(25));	//2
			lExodus.AddChapter(new Chapter(22));	//3
			lExodus.AddChapter(new Chapter(31));	//4
			lExodus.AddChapter(new Chapter(23));	//5
			lExodus.AddChapter(new Chapter(30));	//6
			lExodus.AddChapter(new Chapter(25));	//7
			lExodus.AddChapter(new Chapter(32));	//8
			lExodus.AddChapter(new Chapter(35));	//9
			lExodus.AddChapter(new Chapter(29));	//10
			lExodus.AddChapter(new Chapter(10));	//11
			// Chapter(51) is the largest value in Exodus. It is followed by Chapter(22), which
			// shows that values in a block are independent of each other and need not rise or fall
			// in any pattern.
			lExodus.AddChapter(new Chapter(51));	//12
			lExodus.AddChapter(new Chapter(22));	//13
			lExodus.AddChapter(new Chapter(31));	//14
			lExodus.AddChapter(new Chapter(27));	//15
			lExodus.AddChapter(new Chapter(36));	//16
			lExodus.AddChapter(new Chapter(16));	//17
			lExodus.AddChapter(new Chapter(27));	//18
			lExodus.AddChapter(new Chapter(25));	//19
			lExodus.AddChapter(new Chapter(26));	//20
			lExodus.AddChapter(new Chapter(36));	//21
			lExodus.AddChapter(new Chapter(31));	//22
			lExodus.AddChapter(new Chapter(33));	//23
			lExodus.AddChapter(new Chapter(18));	//24
			lExodus.AddChapter(new Chapter(40));	//25
			lExodus.AddChapter(new Chapter(37));	//26
			lExodus.AddChapter(new Chapter(21));	//27
			lExodus.AddChapter(new Chapter(43));	//28
			lExodus.AddChapter(new Chapter(46));	//29
			lExodus.AddChapter(new Chapter(38));	//30
			lExodus.AddChapter(new Chapter(18));	//31
			lExodus.AddChapter(new Chapter(35));	//32
			lExodus.AddChapter(new Chapter(23));	//33
			lExodus.AddChapter(new Chapter(35));	//34
			lExodus.AddChapter(new Chapter(35));	//35
			lExodus.AddChapter(new Chapter(38));	//36
			lExodus.AddChapter(new Chapter(29));	//37
			lExodus.AddChapter(new Chapter(31));	//38
			lExodus.AddChapter(new Chapter(43));	//39
			lExodus.AddChapter(new Chapter(38));	//40
			AddBook(lExodus);

			//Leviticus
			Book lLeviticus = new Book("Leviticus");
			lLeviticus.AddChapter(new Chapter(17));	//1
			lLeviticus.AddChapter(new Chapter(16));	//2
			lLeviticus.AddChapter(new Chapter(17));	//3
			lLeviticus.AddChapter(new Chapter(35));	//4
			lLeviticus.AddChapter(new Chapter(19));	//5
			lLeviticus.AddChapter(new Chapter(30));	//6
			lLeviticus.AddChapter(new Chapter(38));	//7
			lLeviticus.AddChapter(new Chapter(36));	//8
			lLeviticus.AddChapter(new Chapter(24));	//9
			lLeviticus.AddChapter(new Chapter(20));	//10
			lLeviticus.AddChapter(new Chapter(47));	//11
			// Chapter(8) at the 12th position is the smallest value in Leviticus. The block has 27
			// calls, and its AddBook is the third one, so the book becomes Books[2].
			lLeviticus.AddChapter(new Chapter(8));	//12
			lLeviticus.AddChapter(new Chapter(59));	//13
			lLeviticus.AddChapter(new Chapter(57));	//14
			lLeviticus.AddChapter(new Chapter(33));	//15
			lLeviticus.AddChapter(new Chapter(34));	//16
			lLeviticus.AddChapter(new Chapter(16));	//17
			lLeviticus.AddChapter(new Chapter(30));	//18
			lLeviticus.AddChapter(new Chapter(37));	//19
			lLeviticus.AddChapter(new Chapter(27));	//20
			lLeviticus.AddChapter(new Chapter(24));	//21
			lLeviticus.AddChapter(new Chapter(33));	//22
			lLeviticus.AddChapter(new Chapter(44));	//23
			lLeviticus.AddChapter(new Chapter(23));	//24
			lLeviticus.AddChapter(new Chapter(55));	//25
			lLeviticus.AddChapter(new Chapter(46));	//26
			lLeviticus.AddChapter(new Chapter(34));	//27
			AddBook(lLeviticus);

			//Numbers
			Book lNumbers = new Book("Numbers");
			lNumbers.AddChapter(new Chapter(54));	//1
			lNumbers.AddChapter(new Chapter(34));	//2
			lNumbers.AddChapter(new Chapter(51));	//3
			lNumbers.AddChapter(new Chapter(49));	//4
			lNumbers.AddChapter(new Chapter(31));	//5
			lNumbers.AddChapter(new Chapter(27));	//6
			// Chapter(89) is the largest value in Numbers, and only Chapter(176) in the Psalms
			// block is larger anywhere in the table. Any code that sizes something by the largest
			// value passed to Chapter must allow for at least 176.
			lNumbers.AddChapter(new Chapter(89));	//7
			lNumbers.AddChapter(new Chapter(26));	//8
			lNumbers.AddChapter(new Chapter(23));	//9
			lNumbers.AddChapter(new Chapter(36));	//10
			lNumbers.AddChapter(new Chapter(35));	//11
			lNumbers.AddChapter(new Chapter(16));	//12
			lNumbers.AddChapter(new Chapter(33));	//13
			lNumbers.AddChapter(new Chapter(45));	//14
			lNumbers.AddChapter(new Chapter(41));	//15
			lNumbers.AddChapter(new Chapter(50));	//16
			lNumbers.AddChapter(new Chapter(13));	//17
			lNumbers.AddChapter(new Chapter(32));	//18
			lNumbers.AddChapter(new Chapter(22));	//19
			lNumbers.AddChapter(new Chapter(29));	//20
			lNumbers.AddChapter(new Chapter(35));	//21
			lNumbers.AddChapter(new Chapter(41));	//22
			lNumbers.AddChapter(new Chapter(30));	//23
			lNumbers.AddChapter(new Chapter(25));	//24
			lNumbers.AddChapter(new Chapter(18));	//25
			lNumbers.AddChapter(new Chapter(65));	//26
			lNumbers.AddChapter(new Chapter(23));	//27
			lNumbers.AddChapter(new Chapter(31));	//28
			lNumbers.AddChapter(new Chapter(40));	//29
			lNumbers.AddChapter(new Chapter(16));	//30
			lNumbers.AddChapter(new Chapter(54));	//31
			lNumbers.AddChapter(new Chapter(42));	//32
			lNumbers.AddChapter(new Chapter(56));	//33
			lNumbers.AddChapter(new Chapter(29));	//34
			lNumbers.AddChapter(new Chapter(34));	//35
			lNumbers.AddChapter(new Chapter(13));	//36
			// Numbers is appended fourth, so it becomes Books[3] after 36 AddChapter calls. Its
			// last value, Chapter(13), repeats the value of its 17th call, and duplicates like
			// this are normal throughout the table.
			AddBook(lNumbers);

			//Deuternomy
			Book lDeuterm = new Book("Deuteronomy");
			// The Book in this block gets its name from the string literal passed to its
			// constructor, not from the local variable or the comment above it. This block is the
			// fifth AddBook, so it becomes Books[4], with 34 chapters.
			lDeuterm.AddChapter(new Chapter(46));	//1
			lDeuterm.AddChapter(new Chapter(37));	//2
			lDeuterm.AddChapter(new Chapter(29));	//3
			lDeuterm.AddChapter(new Chapter(49));	//4
			lDeuterm.AddChapter(new Chapter(33));	//5
			lDeuterm.AddChapter(new Chapter(25));	//6
			lDeuterm.AddChapter(new Chapter(26));	//7
			lDeuterm.AddChapter(new Chapter(20));	//8
			lDeuterm.AddChapter(new Chapter(29));	//9
			lDeuterm.AddChapter(new Chapter(22));	//10
			lDeuterm.AddChapter(new Chapter(32));	//11
			lDeuterm.AddChapter(new Chapter(32));	//12
			lDeuterm.AddChapter(new Chapter(18));	//13
			lDeuterm.AddChapter(new Chapter(29));	//14
			lDeuterm.AddChapter(new Chapter(23));	//15
			lDeuterm.AddChapter(new Chapter(22));	//16
			lDeuterm.AddChapter(new Chapter(20));	//17
			lDeuterm.AddChapter(new Chapter(22));	//18
			lDeuterm.AddChapter(new Chapter(21));	//19
			lDeuterm.AddChapter(new Chapter(20));	//20
			lDeuterm.AddChapter(new Chapter(23));	//21
			lDeuterm.AddChapter(new Chapter(30));	//22
			lDeuterm.AddChapter(new Chapter(25));	//23
			lDeuterm.AddChapter(new Chapter(22));	//24
			lDeuterm.AddChapter(new Chapter(19));	//25
			lDeuterm.AddChapter(new Chapter(19));	//26
			lDeuterm.AddChapter(new Chapter(26));	//27
			lDeuterm.AddChapter(new Chapter(68));	//28
			lDeuterm.AddChapter(new Chapter(29));	//29
			lDeuterm.AddChapter(new Chapter(20));	//30
			lDeuterm.AddChapter(new Chapter(30));	//31
			lDeuterm.AddChapter(new Chapter(52));	//32
			lDeuterm.AddChapter(new Chapter(29));	//33
			lDeuterm.AddChapter(new Chapter(12));	//34
			AddBook(lDeuterm);

			//Joshua
			Book lJoshua = new Book("Joshua");
			lJoshua.AddChapter(new Chapter(18));	//1
			lJoshua.AddChapter(new Chapter(24));	//2
			lJoshua.AddChapter(new Chapter(17));	//3
			lJoshua.AddChapter(new Chapter(24));	//4
			lJoshua.AddChapter(new Chapter(15));	//5
			lJoshua.AddChapter(new Chapter(27));	//6
			lJoshua.AddChapter(new Chapter(26));	//7
			lJoshua.AddChapter(new Chapter(35));	//8
			lJoshua.AddChapter(new Chapter(27));	//9
			lJoshua.AddChapter(new Chapter(43));	//10
			lJoshua.AddChapter(new Chapter(23));	//11
			lJoshua.AddChapter(new Chapter(24));	//12
			lJoshua.AddChapter(new Chapter(33));	//13
			lJoshua.AddChapter(new Chapter(15));	//14
			// Chapter(63) is the largest value in Joshua. The 24 values in this block total 658,
			// and AddBook places the book at Books[5].
			lJoshua.AddChapter(new Chapter(63));	//15
			lJoshua.AddChapter(new Chapter(10));	//16
			lJoshua.AddChapter(new Chapter(18));	//17
			lJoshua.AddChapter(new Chapter(28));	//18
			lJoshua.AddChapter(new Chapter(51));	//19
			lJoshua.AddChapter(new Chapter(9));	//20
			lJoshua.AddChapter(new Chapter(45));	//21
			lJoshua.AddChapter(new Chapter(34));	//22
			lJoshua.AddChapter(new Chapter(16));	//23
			lJoshua.AddChapter(new Chapter(33));	//24
			AddBook(lJoshua);

			//Judges
			Book lJudges = new Book("Judges");
			lJudges.AddChapter(new Chapter(36));	//1
			lJudges.AddChapter(new Chapter(23));	//2
			lJudges.AddChapter(new Chapter(31));	//3
			lJudges.AddChapter(new Chapter(24));	//4
			lJudges.AddChapter(new Chapter(31));	//5
			lJudges.AddChapter(new Chapter(40));	//6
			lJudges.AddChapter(new Chapter(25));	//7
			lJudges.AddChapter(new Chapter(35));	//8
			lJudges.AddChapter(new Chapter(57));	//9
			lJudges.AddChapter(new Chapter(18));	//10
			lJudges.AddChapter(new Chapter(40));	//11
			lJudges.AddChapter(new Chapter(15));	//12
			lJudges.AddChapter(new Chapter(25));	//13
			lJudges.AddChapter(new Chapter(20));	//14
			lJudges.AddChapter(new Chapter(20));	//15
			lJudges.AddChapter(new Chapter(31));	//16
			lJudges.AddChapter(new Chapter(13));	//17
			lJudges.AddChapter(new Chapter(31));	//18
			lJudges.AddChapter(new Chapter(30));	//19
			lJudges.AddChapter(new Chapter(48));	//20
			lJudges.AddChapter(new Chapter(25));	//21
			// Judges becomes Books[6] after 21 AddChapter calls whose values total 618. The
			// largest of them is Chapter(57), the ninth call.
			AddBook(lJudges);

			//Ruth
			Book lRuth = new Book("Ruth");
			// Ruth is a four-call block: 22 + 23 + 18 + 22 = 85. Its AddBook is the eighth, so the
			// book is Books[7]. Books counts from 0, while the //n chapter labels count from 1.
			lRuth.AddChapter(new Chapter(22));	//1
			lRuth.AddChapter(new Chapter(23));	//2
			lRuth.AddChapter(new Chapter(18));	//3
			lRuth.AddChapter(new Chapter(22));	//4
			AddBook(lRuth);

			//I Samuel
			Book lOneSam = new Book("I Samuel");
			// Book names that carry a Roman numeral, here "I Samuel", use an "I", "II" or "III"
			// prefix and one space before the name. Code that finds a book by comparing names must
			// use exactly that text, since the names are stored as given here.
			lOneSam.AddChapter(new Chapter(28));	//1
			lOneSam.AddChapter(new Chapter(36));	//2
			lOneSam.AddChapter(new Chapter(21));	//3
			lOneSam.AddChapter(new Chapter(22));	//4
			lOneSam.AddChapter(new Chapter(12));	//5
			lOneSam.AddChapter(new Chapter(21));	//6
			lOneSam.AddChapter(new Chapter(17));	//7
			lOneSam.AddChapter(new Chapter(22));	//8
			lOneSam.AddChapter(new Chapter(27));	//9
			lOneSam.AddChapter(new Chapter(27));	//10
			lOneSam.AddChapter(new Chapter(15));	//11
			lOneSam.AddChapter(new Chapter(25));	//12
			lOneSam.AddChapter(new Chapter(23));	//13
			lOneSam.AddChapter(new Chapter(52));	//14
			lOneSam.AddChapter(new Chapter(35));	//15
			lOneSam.AddChapter(new Chapter(23));	//16
			lOneSam.AddChapter(new Chapter(58));	//17
			lOneSam.AddChapter(new Chapter(30));	//18
			lOneSam.AddChapter(new Chapter(24));	//19
			lOneSam.AddChapter(new Chapter(42));	//20
			lOneSam.AddChapter(new Chapter(15));	//21
			lOneSam.AddChapter(new Chapter(23));	//22
			lOneSam.AddChapter(new Chapter(29));	//23
			lOneSam.AddChapter(new Chapter(22));	//24
			lOneSam.AddChapter(new Chapter(44));	//25
			lOneSam.AddChapter(new Chapter(25));	//26
			lOneSam.AddChapter(new Chapter(12));	//27
			lOneSam.AddChapter(new Chapter(25));	//28
			lOneSam.AddChapter(new Chapter(11));	//29
			lOneSam.AddChapter(new Chapter(31));	//30
			lOneSam.AddChapter(new Chapter(13));	//31
			// I Samuel has 31 chapters and becomes Books[8]. Its largest value, Chapter(58), is
			// the 17th call.
			AddBook(lOneSam);

			//II Samuel
			Book lTwoSam = new Book("II Samuel");
			lTwoSam.AddChapter(new Chapter(27));	//1
			lTwoSam.AddChapter(new Chapter(32));	//2
			lTwoSam.AddChapter(new Chapter(39));	//3
			lTwoSam.AddChapter(new Chapter(12));	//4
			lTwoSam.AddChapter(new Chapter(25));	//5
			lTwoSam.AddChapter(new Chapter(23));	//6
			lTwoSam.AddChapter(new Chapter(29));	//7
			lTwoSam.AddChapter(new Chapter(18));	//8
			lTwoSam.AddChapter(new Chapter(13));	//9
			lTwoSam.AddChapter(new Chapter(19));	//10
			lTwoSam.AddChapter(new Chapter(27));	//11
			lTwoSam.AddChapter(new Chapter(31));	//12
			lTwoSam.AddChapter(new Chapter(39));	//13
			lTwoSam.AddChapter(new Chapter(33));	//14
			lTwoSam.AddChapter(new Chapter(37));	//15
			lTwoSam.AddChapter(new Chapter(23));	//16
			lTwoSam.AddChapter(new Chapter(29));	//17
			lTwoSam.AddChapter(new Chapter(33));	//18
			lTwoSam.AddChapter(new Chapter(43));	//19
			lTwoSam.AddChapter(new Chapter(26));	//20
			lTwoSam.AddChapter(new Chapter(22));	//21
			lTwoSam.AddChapter(new Chapter(51));	//22
			lTwoSam.AddChapter(new Chapter(39));	//23
			lTwoSam.AddChapter(new Chapter(25));	//24
			// II Samuel is appended tenth, so it becomes Books[9] after 24 AddChapter calls. Three
			// of those calls pass Chapter(39).
			AddBook(lTwoSam);

			//I Kings
			Book lOneKings = new Book("I Kings");
			lOneKings.AddChapter(new Chapter(53));	//1
			lOneKings.AddChapter(new Chapter(46));	//2
			lOneKings.AddChapter(new Chapter(28));	//3
			lOneKings.AddChapter(new Chapter(34));	//4
			lOneKings.AddChapter(new Chapter(18));	//5
			lOneKings.AddChapter(new Chapter(38));	//6
			lOneKings.AddChapter(new Chapter(51));	//7
			// Chapter(66) at the eighth position is the largest value in I Kings. The block has 22
			// calls and begins and ends with Chapter(53).
			lOneKings.AddChapter(new Chapter(66));	//8
			lOneKings.AddChapter(new Chapter(28));	//9
			lOneKings.AddChapter(new Chapter(29));	//10
			lOneKings.AddChapter(new Chapter(43));	//11
			lOneKings.AddChapter(new Chapter(33));	//12
			lOneKings.AddChapter(new Chapter(34));	//13
			lOneKings.AddChapter(new Chapter(31));	//14
			lOneKings.AddChapter(new Chapter(34));	//15
			lOneKings.AddChapter(new Chapter(34));	//16
			lOneKings.AddChapter(new Chapter(24));	//17
			lOneKings.AddChapter(new Chapter(46));	//18
			lOneKings.AddChapter(new Chapter(21));	//19
			lOneKings.AddChapter(new Chapter(43));	//20
			lOneKings.AddChapter(new Chapter(29));	//21
			lOneKings.AddChapter(new Chapter(53));	//22
			AddBook(lOneKings);

			//II Kings
			Book lTwoKings = new Book("II Kings");
			lTwoKings.AddChapter(new Chapter(18));	//1
			lTwoKings.AddChapter(new Chapter(25));	//2
			lTwoKings.AddChapter(new Chapter(27));	//3
			lTwoKings.AddChapter(new Chapter(44));	//4
			lTwoKings.AddChapter(new Chapter(27));	//5
			lTwoKings.AddChapter(new Chapter(33));	//6
			lTwoKings.AddChapter(new Chapter(20));	//7
			lTwoKings.AddChapter(new Chapter(29));	//8
			lTwoKings.AddChapter(new Chapter(37));	//9
			lTwoKings.AddChapter(new Chapter(36));	//10
			lTwoKings.AddChapter(new Chapter(21));	//11
			lTwoKings.AddChapter(new Chapter(21));	//12
			lTwoKings.AddChapter(new Chapter(25));	//13
			lTwoKings.AddChapter(new Chapter(29));	//14
			lTwoKings.AddChapter(new Chapter(38));	//15
			lTwoKings.AddChapter(new Chapter(20));	//16
			lTwoKings.AddChapter(new Chapter(41));	//17
			lTwoKings.AddChapter(new Chapter(37));	//18
			lTwoKings.AddChapter(new Chapter(37));	//19
			lTwoKings.AddChapter(new Chapter(21));	//20
			lTwoKings.AddChapter(new Chapter(26));	//21
			lTwoKings.AddChapter(new Chapter(20));	//22
			lTwoKings.AddChapter(new Chapter(37));	//23
			lTwoKings.AddChapter(new Chapter(20));	//24
			lTwoKings.AddChapter(new Chapter(30));	//25
			// II Kings becomes Books[11], with 25 AddChapter calls. Moving any earlier block would
			// change this index, and the index of every block after it.
			AddBook(lTwoKings);

			//I Chronicles

			Book lOneChron = new Book("I Chronicles");
			lOneChron.AddChapter(new Chapter(54));	//1
			lOneChron.AddChapter(new Chapter(55));	//2
			lOneChron.AddChapter(new Chapter(24));	//3
			lOneChron.AddChapter(new Chapter(43));	//4
			lOneChron.AddChapter(new Chapter(26));	//5
			// Chapter(81) is the largest value in I Chronicles and the third largest in the whole
			// table, after 176 and 89.
			lOneChron.AddChapter(new Chapter(81));	//6
			lOneChron.AddChapter(new Chapter(40));	//7
			lOneChron.AddChapter(new Chapter(40));	//8
			lOneChron.AddChapter(new Chapter(44));	//9
			lOneChron.AddChapter(new Chapter(14));	//10
			lOneChron.AddChapter(new Chapter(47));	//11
			lOneChron.AddChapter(new Chapter(40));	//12
			lOneChron.AddChapter(new Chapter(14));	//13
			lOneChron.AddChapter(new Chapter(17));	//14
			lOneChron.AddChapter(new Chapter(29));	//15
			lOneChron.AddChapter(new Chapter(43));	//16
			lOneChron.AddChapter(new Chapter(27));	//17
			lOneChron.AddChapter(new Chapter(17));	//18
			lOneChron.AddChapter(new Chapter(19));	//19
			// Chapter(8) is the smallest value in I Chronicles. The same block also holds
			// Chapter(81), so values inside one book can differ by a factor of ten.
			lOneChron.AddChapter(new Chapter(8));	//20
			lOneChron.AddChapter(new Chapter(30));	//21
			lOneChron.AddChapter(new Chapter(19));	//22
			lOneChron.AddChapter(new Chapter(32));	//23
			lOneChron.AddChapter(new Chapter(31));	//24
			lOneChron.AddChapter(new Chapter(31));	//25
			lOneChron.AddChapter(new Chapter(32));	//26
			lOneChron.AddChapter(new Chapter(34));	//27
			lOneChron.AddChapter(new Chapter(21));	//28
			lOneChron.AddChapter(new Chapter(30));	//29
			// I Chronicles is appended as Books[12] after 29 calls. The blank line before its Book
			// declaration does not affect anything.
			AddBook(lOneChron);

			//II Chronicles
			Book lTwoChron = new Book("II Chronicles");
			lTwoChron.AddChapter(new Chapter(17));	//1
			lTwoChron.AddChapter(new Chapter(18));	//2
			lTwoChron.AddChapter(new Chapter(17));	//3
			lTwoChron.AddChapter(new Chapter(22));	//4
			lTwoChron.AddChapter(new Chapter(14));	//5
			lTwoChron.AddChapter(new Chapter(42));	//6
			lTwoChron.AddChapter(new Chapter(22));	//7
			lTwoChron.AddChapter(new Chapter(18));	//8
			lTwoChron.AddChapter(new Chapter(31));	//9
			lTwoChron.AddChapter(new Chapter(19));	//10
			lTwoChron.AddChapter(new Chapter(23));	//11
			lTwoChron.AddChapter(new Chapter(16));	//12
			lTwoChron.AddChapter(new Chapter(22));	//13
			lTwoChron.AddChapter(new Chapter(15));	//14
			lTwoChron.AddChapter(new Chapter(19));	//15
			lTwoChron.AddChapter(new Chapter(14));	//16
			lTwoChron.AddChapter(new Chapter(19));	//17
			lTwoChron.AddChapter(new Chapter(34));	//18
			lTwoChron.AddChapter(new Chapter(11));	//19
			lTwoChron.AddChapter(new Chapter(37));	//20
			lTwoChron.AddChapter(new Chapter(20));	//21
			lTwoChron.AddChapter(new Chapter(12));	//22
			lTwoChron.AddChapter(new Chapter(21));	//23
			lTwoChron.AddChapter(new Chapter(27));	//24
			lTwoChron.AddChapter(new Chapter(28));	//25
			lTwoChron.AddChapter(new Chapter(23));	//26
			// Chapter(9) at the 27th position is the smallest value in II Chronicles, a 36-call
			// block that becomes Books[13].
			lTwoChron.AddChapter(new Chapter(9));	//27
			lTwoChron.AddChapter(new Chapter(27));	//28
			lTwoChron.AddChapter(new Chapter(36));	//29
			lTwoChron.AddChapter(new Chapter(27));	//30
			lTwoChron.AddChapter(new Chapter(21));	//31
			lTwoChron.AddChapter(new Chapter(33));	//32
			lTwoChron.AddChapter(new Chapter(25));	//33
			lTwoChron.AddChapter(new Chapter(33));	//34
			lTwoChron.AddChapter(new Chapter(27));	//35
			lTwoChron.AddChapter(new Chapter(23));	//36
			AddBook(lTwoChron);


			//Ezra
			Book lEzra = new Book("Ezra");
			lEzra.AddChapter(new Chapter(11));	//1
			// Ezra has 10 AddChapter calls totaling 280, and 70 of that comes from this single
			// Chapter(70) call. The book becomes Books[14].
			lEzra.AddChapter(new Chapter(70));	//2
			lEzra.AddChapter(new Chapter(13));	//3
			lEzra.AddChapter(new Chapter(24));	//4
			lEzra.AddChapter(new Chapter(17));	//5
			lEzra.AddChapter(new Chapter(22));	//6
			lEzra.AddChapter(new Chapter(28));	//7
			lEzra.AddChapter(new Chapter(36));	//8
			lEzra.AddChapter(new Chapter(15));	//9
			lEzra.AddChapter(new Chapter(44));	//10
			AddBook(lEzra);

			//Nehemiah
			Book lNehem = new Book("Nehemiah");
			lNehem.AddChapter(new Chapter(11));	//1
			lNehem.AddChapter(new Chapter(20));	//2
			lNehem.AddChapter(new Chapter(32));	//3
			lNehem.AddChapter(new Chapter(23));	//4
			lNehem.AddChapter(new Chapter(19));	//5
			lNehem.AddChapter(new Chapter(19));	//6
			// Chapter(73) is the largest value in Nehemiah. The 13 values total 406: 124 after six
			// calls, then 197 after this one. The book becomes Books[15].
			lNehem.AddChapter(new Chapter(73));	//7
			lNehem.AddChapter(new Chapter(18));	//8
			lNehem.AddChapter(new Chapter(38));	//9
			lNehem.AddChapter(new Chapter(39));	//10
			lNehem.AddChapter(new Chapter(36));	//11
			lNehem.AddChapter(new Chapter(47));	//12
			lNehem.AddChapter(new Chapter(31));	//13
			AddBook(lNehem);

			//Esther
			Book lEsther = new Book("Esther");
			lEsther.AddChapter(new Chapter(22));	//1
			lEsther.AddChapter(new Chapter(23));	//2
			lEsther.AddChapter(new Chapter(15));	//3
			lEsther.AddChapter(new Chapter(17));	//4
			lEsther.AddChapter(new Chapter(14));	//5
			lEsther.AddChapter(new Chapter(14));	//6
			lEsther.AddChapter(new Chapter(10));	//7
			lEsther.AddChapter(new Chapter(17));	//8
			lEsther.AddChapter(new Chapter(32));	//9
			// Chapter(3) is the smallest value in Esther, and the 10 values total 167. The book is
			// appended as Books[16].
			lEsther.AddChapter(new Chapter(3));	//10
			AddBook(lEsther);

			//Job
			Book lJob = new Book("Job");
			lJob.AddChapter(new Chapter(22));	//1
			lJob.AddChapter(new Chapter(13));	//2
			lJob.AddChapter(new Chapter(26));	//3
			lJob.AddChapter(new Chapter(21));	//4
			lJob.AddChapter(new Chapter(27));	//5
			lJob.AddChapter(new Chapter(30));	//6
			lJob.AddChapter(new Chapter(21));	//7
			lJob.AddChapter(new Chapter(22));	//8
			lJob.AddChapter(new Chapter(35));	//9
			lJob.AddChapter(new Chapter(22));	//10
			lJob.AddChapter(new Chapter(20));	//11
			lJob.AddChapter(new Chapter(25));	//12
			lJob.AddChapter(new Chapter(28));	//13
			lJob.AddChapter(new Chapter(22));	//14
			lJob.AddChapter(new Chapter(35));	//15
			lJob.AddChapter(new Chapter(22));	//16
			lJob.AddChapter(new Chapter(16));	//17
			lJob.AddChapter(new Chapter(21));	//18
			lJob.AddChapter(new Chapter(29));	//19
			lJob.AddChapter(new Chapter(29));	//20
			lJob.AddChapter(new Chapter(34));	//21
			lJob.AddChapter(new Chapter(30));	//22
			lJob.AddChapter(new Chapter(17));	//23
			lJob.AddChapter(new Chapter(25));	//24
			// Chapter(6) at the 25th position is the smallest value in Job, while Chapter(41) at
			// the 38th is the largest.
			lJob.AddChapter(new Chapter(6));	//25
			lJob.AddChapter(new Chapter(14));	//26
			lJob.AddChapter(new Chapter(23));	//27
			lJob.AddChapter(new Chapter(28));	//28
			lJob.AddChapter(new Chapter(25));	//29
			lJob.AddChapter(new Chapter(31));	//30
			lJob.AddChapter(new Chapter(40));	//31
			lJob.AddChapter(new Chapter(22));	//32
			lJob.AddChapter(new Chapter(33));	//33
			lJob.AddChapter(new Chapter(37));	//34
			lJob.AddChapter(new Chapter(16));	//35
			lJob.AddChapter(new Chapter(33));	//36
			lJob.AddChapter(new Chapter(24));	//37
			lJob.AddChapter(new Chapter(41));	//38
			lJob.AddChapter(new Chapter(30));	//39
			lJob.AddChapter(new Chapter(24));	//40
			lJob.AddChapter(new Chapter(34));	//41
			lJob.AddChapter(new Chapter(17));	//42
			// Job becomes Books[17] after 42 AddChapter calls, the most in any block up to this
			// point.
			AddBook(lJob);

			//Psalms
			Book lPsalms = new Book("Psalms");
			// The Psalms block has 150 AddChapter calls, more than any other block. Its AddBook is
			// the 19th, so the book is Books[18]. Because position comes only from call order, a
			// missing or extra line here would shift the remaining calls of this long run.
			lPsalms.AddChapter(new Chapter(6));	//1
			lPsalms.AddChapter(new Chapter(12));	//2
			lPsalms.AddChapter(new Chapter(8));	//3
			lPsalms.AddChapter(new Chapter(8));	//4
			lPsalms.AddChapter(new Chapter(12));	//5
			lPsalms.AddChapter(new Chapter(10));	//6
			lPsalms.AddChapter(new Chapter(17));	//7
			lPsalms.AddChapter(new Chapter(9));	//8
			lPsalms.AddChapter(new Chapter(20));	//9
			lPsalms.AddChapter(new Chapter(18));	//10
			lPsalms.AddChapter(new Chapter(7));	//11
			lPsalms.AddChapter(new Chapter(8));	//12
			lPsalms.AddChapter(new Chapter(6));	//13
			lPsalms.AddChapter(new Chapter(7));	//14
			lPsalms.AddChapter(new Chapter(5));	//15
			lPsalms.AddChapter(new Chapter(11));	//16
			lPsalms.AddChapter(new Chapter(15));	//17
			lPsalms.AddChapter(new Chapter(50));	//18
			lPsalms.AddChapter(new Chapter(14));	//19
			lPsalms.AddChapter(new Chapter(9));	//20
			lPsalms.AddChapter(new Chapter(13));	//21
			lPsalms.AddChapter(new Chapter(31));	//22
			lPsalms.AddChapter(new Chapter(6));	//23
			lPsalms.AddChapter(new Chapter(10));	//24
			lPsalms.AddChapter(new Chapter(22));	//25
			lPsalms.AddChapter(new Chapter(12));	//26
			lPsalms.AddChapter(new Chapter(14));	//27
			lPsalms.AddChapter(new Chapter(9));	//28
			lPsalms.AddChapter(new Chapter(11));	//29
			lPsalms.AddChapter(new Chapter(12));	//30
			lPsalms.AddChapter(new Chapter(24));	//31
			lPsalms.AddChapter(new Chapter(11));	//32
			lPsalms.AddChapter(new Chapter(22));	//33
			lPsalms.AddChapter(new Chapter(22));	//34
			lPsalms.AddChapter(new Chapter(28));	//35
			lPsalms.AddChapter(new Chapter(12));	//36
			lPsalms.AddChapter(new Chapter(40));	//37
			lPsalms.AddChapter(new Chapter(22));	//38
			lPsalms.AddChapter(new Chapter(13));	//39
			lPsalms.AddChapter(new Chapter(17));	//40
			lPsalms.AddChapter(new Chapter(13));	//41
			lPsalms.AddChapter(new Chapter(11));	//42
			lPsalms.AddChapter(new Chapter(5));	//43
			lPsalms.AddChapter(new Chapter(26));	//44
			lPsalms.AddChapter(new Chapter(17));	//45
			lPsalms.AddChapter(new Chapter(11));	//46
			lPsalms.AddChapter(new Chapter(9));	//47
			lPsalms.AddChapter(new Chapter(14));	//48
			lPsalms.AddChapter(new Chapter(20));	//49
			lPsalms.AddChapter(new Chapter(23));	//50
			lPsalms.AddChapter(new Chapter(19));	//51
			lPsalms.AddChapter(new Chapter(9));	//52
			lPsalms.AddChapter(new Chapter(6));	//53
			lPsalms.AddChapter(new Chapter(7));	//54
			lPsalms.AddChapter(new Chapter(23));	//55
			lPsalms.AddChapter(new Chapter(13));	//56
			lPsalms.AddChapter(new Chapter(11));	//57
			lPsalms.AddChapter(new Chapter(11));	//58
			lPsalms.AddChapter(new Chapter(17));	//59
			lPsalms.AddChapter(new Chapter(12));	//60
			lPsalms.AddChapter(new Chapter(8));	//61
			lPsalms.AddChapter(new Chapter(12));	//62
			lPsalms.AddChapter(new Chapter(11));	//63
			lPsalms.AddChapter(new Chapter(10));	//64
			lPsalms.AddChapter(new Chapter(13));	//65
			lPsalms.AddChapter(new Chapter(20));	//66
			lPsalms.AddChapter(new Chapter(7));	//67
			lPsalms.AddChapter(new Chapter(35));	//68
			lPsalms.AddChapter(new Chapter(36));	//69
			lPsalms.AddChapter(new Chapter(5));	//70
			lPsalms.AddChapter(new Chapter(24));	//71
			lPsalms.AddChapter(new Chapter(20));	//72
			lPsalms.AddChapter(new Chapter(28));	//73
			lPsalms.AddChapter(new Chapter(23));	//74
			lPsalms.AddChapter(new Chapter(10));	//75
			lPsalms.AddChapter(new Chapter(12));	//76
			lPsalms.AddChapter(new Chapter(20));	//77
			lPsalms.AddChapter(new Chapter(72));	//78
			lPsalms.AddChapter(new Chapter(13));	//79
			lPsalms.AddChapter(new Chapter(19));	//80
			lPsalms.AddChapter(new Chapter(16));	//81
			lPsalms.AddChapter(new Chapter(8));	//82
			lPsalms.AddChapter(new Chapter(18));	//83
			lPsalms.AddChapter(new Chapter(12));	//84
			lPsalms.AddChapter(new Chapter(13));	//85
			lPsalms.AddChapter(new Chapter(17));	//86
			lPsalms.AddChapter(new Chapter(7));	//87
			lPsalms.AddChapter(new Chapter(18));	//88
			lPsalms.AddChapter(new Chapter(52));	//89
			lPsalms.AddChapter(new Chapter(17));	//90
			lPsalms.AddChapter(new Chapter(16));	//91
			lPsalms.AddChapter(new Chapter(15));	//92
			lPsalms.AddChapter(new Chapter(5));	//93
			lPsalms.AddChapter(new Chapter(23));	//94
			lPsalms.AddChapter(new Chapter(11));	//95
			lPsalms.AddChapter(new Chapter(13));	//96
			lPsalms.AddChapter(new Chapter(12));	//97
			lPsalms.AddChapter(new Chapter(9));	//98
			lPsalms.AddChapter(new Chapter(9));	//99
			lPsalms.AddChapter(new Chapter(5));	//100
			lPsalms.AddChapter(new Chapter(8));	//101
			lPsalms.AddChapter(new Chapter(28));	//102
			lPsalms.AddChapter(new Chapter(22));	//103
			lPsalms.AddChapter(new Chapter(35));	//104
			lPsalms.AddChapter(new Chapter(45));	//105
			lPsalms.AddChapter(new Chapter(48));	//106
			lPsalms.AddChapter(new Chapter(43));	//107
			lPsalms.AddChapter(new Chapter(13));	//108
			lPsalms.AddChapter(new Chapter(31));	//109
			lPsalms.AddChapter(new Chapter(7));	//110
			lPsalms.AddChapter(new Chapter(10));	//111
			lPsalms.AddChapter(new Chapter(10));	//112
			lPsalms.AddChapter(new Chapter(9));	//113
			lPsalms.AddChapter(new Chapter(8));	//114
			lPsalms.AddChapter(new Chapter(18));	//115
			lPsalms.AddChapter(new Chapter(19));	//116
			// Chapter(2), the 117th call in this block, is the smallest value passed to Chapter
			// anywhere in the table. Every argument in the table therefore lies between 2 and 176.
			lPsalms.AddChapter(new Chapter(2));	//117
			lPsalms.AddChapter(new Chapter(29));	//118
			// Chapter(176), the 119th call in this block, is the largest value in the table. It is
			// about twice the next largest, Chapter(89) in Numbers.
			lPsalms.AddChapter(new Chapter(176));	//119
			lPsalms.AddChapter(new Chapter(7));	//120
			lPsalms.AddChapter(new Chapter(8));	//121
			lPsalms.AddChapter(new Chapter(9));	//122
			lPsalms.AddChapter(new Chapter(4));	//123
			lPsalms.AddChapter(new Chapter(8));	//124
			lPsalms.AddChapter(new Chapter(5));	//125
			lPsalms.AddChapter(new Chapter(6));	//126
			lPsalms.AddChapter(new Chapter(5));	//127
			lPsalms.AddChapter(new Chapter(6));	//128
			lPsalms.AddChapter(new Chapter(8));	//129
			lPsalms.AddChapter(new Chapter(8));	//130
			// Chapter(3) appears three times in the Psalms block, at the 131st, 133rd and 134th
			// calls. Repeated small values are expected here.
			lPsalms.AddChapter(new Chapter(3));	//131
			lPsalms.AddChapter(new Chapter(18));	//132
			lPsalms.AddChapter(new Chapter(3));	//133
			lPsalms.AddChapter(new Chapter(3));	//134
			lPsalms.AddChapter(new Chapter(21));	//135
			lPsalms.AddChapter(new Chapter(26));	//136
			lPsalms.AddChapter(new Chapter(9));	//137
			lPsalms.AddChapter(new Chapter(8));	//138
			lPsalms.AddChapter(new Chapter(24));	//139
			lPsalms.AddChapter(new Chapter(13));	//140
			lPsalms.AddChapter(new Chapter(10));	//141
			lPsalms.AddChapter(new Chapter(7));	//142
			lPsalms.AddChapter(new Chapter(12));	//143
			lPsalms.AddChapter(new Chapter(15));	//144
			lPsalms.AddChapter(new Chapter(21));	//145
			lPsalms.AddChapter(new Chapter(10));	//146
			lPsalms.AddChapter(new Chapter(20));	//147
			lPsalms.AddChapter(new Chapter(14));	//148
			lPsalms.AddChapter(new Chapter(9));	//149
			lPsalms.AddChapter(new Chapter(6));	//150
			// This AddBook appends Psalms only after all 150 chapters have been added. Books[18]
			// is therefore complete whenever a caller first reads it.
			AddBook(lPsalms);

			//Proverbs
			Book lProv = new Book("Proverbs");
			// The Proverbs block has 31 calls, and its AddBook places the book at Books[19].
			// Values range from 18 to 36.
			lProv.AddChapter(new Chapter(33));	//1
			lProv.AddChapter(new Chapter(22));	//2
			lProv.AddChapter(new Chapter(35));	//3
			lProv.AddChapter(new Chapter(27));	//4
			lProv.AddChapter(new Chapter(23));	//5
			lProv.AddChapter(new Chapter(35));	//6
			lProv.AddChapter(new Chapter(27));	//7
			lProv.AddChapter(new Chapter(36));	//8
			lProv.AddChapter(new Chapter(18));	//9
			lProv.AddChapter(new Chapter(32));	//10
			lProv.AddChapter(new Chapter(31));	//11
			lProv.AddChapter(new Chapter(28));	//12
			lProv.AddChapter(new Chapter(25));	//13
			lProv.AddChapter(new Chapter(35));	//14
			lProv.AddChapter(new Chapter(33));	//15
			lProv.AddChapter(new Chapter(33));	//16
			lProv.AddChapter(new Chapter(28));	//17
			lProv.AddChapter(new Chapter(24));	//18
			lProv.AddChapter(new Chapter(29));	//19
			lProv.AddChapter(new Chapter(30));	//20
			lProv.AddChapter(new Chapter(31));	//21
			lProv.AddChapter(new Chapter(29));	//22
			lProv.AddChapter(new Chapter(35));	//23
			lProv.AddChapter(new Chapter(34));	//24
			lProv.AddChapter(new Chapter(28));	//25
			lProv.AddChapter(new Chapter(28));	//26
			lProv.AddChapter(new Chapter(27));	//27
			lProv.AddChapter(new Chapter(28));	//28
			lProv.AddChapter(new Chapter(27));	//29
			lProv.AddChapter(new Chapter(33));	//30
			lProv.AddChapter(new Chapter(31));	//31
			AddBook(lProv);

			//Ecclesiastes
			Book lEcc = new Book("Ecclesiastes");
			// The 12 Ecclesiastes values total 222: 102 after five calls and 198 after ten. The
			// book becomes Books[20].
			lEcc.AddChapter(new Chapter(18));	//1
			lEcc.AddChapter(new Chapter(26));	//2
			lEcc.AddChapter(new Chapter(22));	//3
			lEcc.AddChapter(new Chapter(16));	//4
			lEcc.AddChapter(new Chapter(20));	//5
			lEcc.AddChapter(new Chapter(12));	//6
			lEcc.AddChapter(new Chapter(29));	//7
			lEcc.AddChapter(new Chapter(17));	//8
			lEcc.AddChapter(new Chapter(18));	//9
			lEcc.AddChapter(new Chapter(20));	//10
			lEcc.AddChapter(new Chapter(10));	//11
			lEcc.AddChapter(new Chapter(14));	//12
			AddBook(lEcc);

			//Song of Solomon
			Book lSong = new Book("Song of Solomon");
			// The name "Song of Solomon" contains spaces, so any lookup by name has to match the
			// whole phrase. The eight values total 117, and the book becomes Books[21].
			lSong.AddChapter(new Chapter(17));	//1
			lSong.AddChapter(new Chapter(17));	//2
			lSong.AddChapter(new Chapter(11));	//3
			lSong.AddChapter(new Chapter(16));	//4
			lSong.AddChapter(new Chapter(16));	//5
			lSong.AddChapter(new Chapter(13));	//6
			lSong.AddChapter(new Chapter(13));	//7
			lSong.AddChapter(new Chapter(14));	//8
			AddBook(lSong);

			//Isaiah
			Book lIsaiah = new Book("Isaiah");
			lIsaiah.AddChapter(new Chapter(31));	//1
			lIsaiah.AddChapter(new Chapter(22));	//2
			lIsaiah.AddChapter(new Chapter(26));	//3
			// The extra tab before the //4 note on single-digit values only lines up the notes. It
			// has no effect on the call.
			lIsaiah.AddChapter(new Chapter(6));		//4
			lIsaiah.AddChapter(new Chapter(30));	//5
			lIsaiah.AddChapter(new Chapter(13));	//6
			lIsaiah.AddChapter(new Chapter(25));	//7
			lIsaiah.AddChapter(new Chapter(22));	//8
			lIsaiah.AddChapter(new Chapter(21));	//9
			lIsaiah.AddChapter(new Chapter(34));	//10
			lIsaiah.AddChapter(new Chapter(16));	//11
			lIsaiah.AddChapter(new Chapter(6));		//12
			lIsaiah.AddChapter(new Chapter(22));	//13
			lIsaiah.AddChapter(new Chapter(32));	//14
			lIsaiah.AddChapter(new Chapter(9));		//15
			lIsaiah.AddChapter(new Chapter(14));	//16
			lIsaiah.AddChapter(new Chapter(14));	//17
			lIsaiah.AddChapter(new Chapter(7));		//18
			lIsaiah.AddChapter(new Chapter(25));	//19
			lIsaiah.AddChapter(new Chapter(6));		//20
			lIsaiah.AddChapter(new Chapter(17));	//21
			lIsaiah.AddChapter(new Chapter(25));	//22
			lIsaiah.AddChapter(new Chapter(18));	//23
			lIsaiah.AddChapter(new Chapter(23));	//24
			lIsaiah.AddChapter(new Chapter(12));	//25
			lIsaiah.AddChapter(new Chapter(21));	//26
			lIsaiah.AddChapter(new Chapter(13));	//27
			lIsaiah.AddChapter(new Chapter(29));	//28
			lIsaiah.AddChapter(new Chapter(24));	//29
			lIsaiah.AddChapter(new Chapter(33));	//30
			lIsaiah.AddChapter(new Chapter(9));		//31
			lIsaiah.AddChapter(new Chapter(20));	//32
			lIsaiah.AddChapter(new Chapter(24));	//33
			lIsaiah.AddChapter(new Chapter(17));	//34
			lIsaiah.AddChapter(new Chapter(10));	//35
			lIsaiah.AddChapter(new Chapter(22));	//36
			lIsaiah.AddChapter(new Chapter(38));	//37
			lIsaiah.AddChapter(new Chapter(22));	//38
			lIsaiah.AddChapter(new Chapter(8));		//39
			lIsaiah.AddChapter(new Chapter(31));	//40
			lIsaiah.AddChapter(new Chapter(29));	//41
			lIsaiah.AddChapter(new Chapter(25));	//42
			lIsaiah.AddChapter(new Chapter(28));	//43
			lIsaiah.AddChapter(new Chapter(28));	//44
			lIsaiah.AddChapter(new Chapter(25));	//45
			lIsaiah.AddChapter(new Chapter(13));	//46
			lIsaiah.AddChapter(new Chapter(15));	//47
			lIsaiah.AddChapter(new Chapter(22));	//48
			lIsaiah.AddChapter(new Chapter(26));	//49
			lIsaiah.AddChapter(new Chapter(11));	//50
			lIsaiah.AddChapter(new Chapter(23));	//51
			lIsaiah.AddChapter(new Chapter(15));	//52
			lIsaiah.AddChapter(new Chapter(12));	//53
			lIsaiah.AddChapter(new Chapter(17));	//54
			lIsaiah.AddChapter(new Chapter(13));	//55
			lIsaiah.AddChapter(new Chapter(12));	//56
			lIsaiah.AddChapter(new Chapter(21));	//57
			lIsaiah.AddChapter(new Chapter(14));	//58
			lIsaiah.AddChapter(new Chapter(21));	//59
			lIsaiah.AddChapter(new Chapter(22));	//60
			lIsaiah.AddChapter(new Chapter(11));	//61
			lIsaiah.AddChapter(new Chapter(12));	//62
			lIsaiah.AddChapter(new Chapter(19));	//63
			lIsaiah.AddChapter(new Chapter(12));	//64
			lIsaiah.AddChapter(new Chapter(25));	//65
			lIsaiah.AddChapter(new Chapter(24));	//66
			// Isaiah becomes Books[22] after 66 AddChapter calls, the second-longest block after
			// Psalms.
			AddBook(lIsaiah);

			//Jeremiah
			Book lJeremiah = new Book("Jeremiah");
			lJeremiah.AddChapter(new Chapter(19));	//1
			lJeremiah.AddChapter(new Chapter(37));	//2
			lJeremiah.AddChapter(new Chapter(25));	//3
			lJeremiah.AddChapter(new Chapter(31));	//4
			lJeremiah.AddChapter(new Chapter(31));	//5
			lJeremiah.AddChapter(new Chapter(30));	//6
			lJeremiah.AddChapter(new Chapter(34));	//7
			lJeremiah.AddChapter(new Chapter(22));	//8
			lJeremiah.AddChapter(new Chapter(26));	//9
			lJeremiah.AddChapter(new Chapter(25));	//10
			lJeremiah.AddChapter(new Chapter(23));	//11
			lJeremiah.AddChapter(new Chapter(17));	//12
			lJeremiah.AddChapter(new Chapter(27));	//13
			lJeremiah.AddChapter(new Chapter(22));	//14
			lJeremiah.AddChapter(new Chapter(21));	//15
			lJeremiah.AddChapter(new Chapter(21));	//16
			lJeremiah.AddChapter(new Chapter(27));	//17
			lJeremiah.AddChapter(new Chapter(23));	//18
			lJeremiah.AddChapter(new Chapter(15));	//19
			lJeremiah.AddChapter(new Chapter(18));	//20
			lJeremiah.AddChapter(new Chapter(14));	//21
			lJeremiah.AddChapter(new Chapter(30));	//22
			lJeremiah.AddChapter(new Chapter(40));	//23
			lJeremiah.AddChapter(new Chapter(10));	//24
			lJeremiah.AddChapter(new Chapter(38));	//25
			lJeremiah.AddChapter(new Chapter(24));	//26
			lJeremiah.AddChapter(new Chapter(22));	//27
			lJeremiah.AddChapter(new Chapter(17));	//28
			lJeremiah.AddChapter(new Chapter(32));	//29
			lJeremiah.AddChapter(new Chapter(24));	//30
			lJeremiah.AddChapter(new Chapter(40));	//31
			lJeremiah.AddChapter(new Chapter(44));	//32
			lJeremiah.AddChapter(new Chapter(26));	//33
			lJeremiah.AddChapter(new Chapter(22));	//34
			lJeremiah.AddChapter(new Chapter(19));	//35
			lJeremiah.AddChapter(new Chapter(32));	//36
			lJeremiah.AddChapter(new Chapter(21));	//37
			lJeremiah.AddChapter(new Chapter(28));	//38
			lJeremiah.AddChapter(new Chapter(18));	//39
			lJeremiah.AddChapter(new Chapter(16));	//40
			lJeremiah.AddChapter(new Chapter(18));	//41
			lJeremiah.AddChapter(new Chapter(22));	//42
			lJeremiah.AddChapter(new Chapter(13));	//43
			lJeremiah.AddChapter(new Chapter(30));	//44
			lJeremiah.AddChapter(new Chapter(5));	//45
			lJeremiah.AddChapter(new Chapter(28));	//46
			lJeremiah.AddChapter(new Chapter(7));	//47
			lJeremiah.AddChapter(new Chapter(47));	//48
			lJeremiah.AddChapter(new Chapter(39));	//49
			lJeremiah.AddChapter(new Chapter(46));	//50
			lJeremiah.AddChapter(new Chapter(64));	//51
			lJeremiah.AddChapter(new Chapter(34));	//52
			// Jeremiah is appended as Books[23] after 52 calls. Its largest value, Chapter(64), is
			// the 51st call.
			AddBook(lJeremiah);

			//Lamentations
			Book lLam = new Book("Lamentations");
			lLam.AddChapter(new Chapter(22));	//1
			lLam.AddChapter(new Chapter(22));	//2
			// Chapter(66) sits among four Chapter(22) calls in Lamentations, so the five values
			// total 22 + 22 + 66 + 22 + 22 = 154. The book becomes Books[24].
			lLam.AddChapter(new Chapter(66));	//3
			lLam.AddChapter(new Chapter(22));	//4
			lLam.AddChapter(new Chapter(22));	//5
			AddBook(lLam);

			//Ezekiel
			Book lEzekiel = new Book("Ezekiel");
			lEzekiel.AddChapter(new Chapter(28));	//1
			lEzekiel.AddChapter(new Chapter(10));	//2
			lEzekiel.AddChapter(new Chapter(27));	//3
			lEzekiel.AddChapter(new Chapter(17));	//4
			lEzekiel.AddChapter(new Chapter(17));	//5
			lEzekiel.AddChapter(new Chapter(14));	//6
			lEzekiel.AddChapter(new Chapter(27));	//7
			lEzekiel.AddChapter(new Chapter(18));	//8
			lEzekiel.AddChapter(new Chapter(11));	//9
			lEzekiel.AddChapter(new Chapter(22));	//10
			lEzekiel.AddChapter(new Chapter(25));	//11
			lEzekiel.AddChapter(new Chapter(28));	//12
			lEzekiel.AddChapter(new Chapter(23));	//13
			lEzekiel.AddChapter(new Chapter(23));	//14
			lEzekiel.AddChapter(new Chapter(8));	//15
			// Chapter(63) is the largest value in Ezekiel. The block also holds three Chapter(49)
			// calls, at the 20th, 23rd and 40th positions.
			lEzekiel.AddChapter(new Chapter(63));	//16
			lEzekiel.AddChapter(new Chapter(24));	//17
			lEzekiel.AddChapter(new Chapter(32));	//18
			lEzekiel.AddChapter(new Chapter(14));	//19
			lEzekiel.AddChapter(new Chapter(49));	//20
			lEzekiel.AddChapter(new Chapter(32));	//21
			lEzekiel.AddChapter(new Chapter(31));	//22
			lEzekiel.AddChapter(new Chapter(49));	//23
			lEzekiel.AddChapter(new Chapter(27));	//24
			lEzekiel.AddChapter(new Chapter(17));	//25
			lEzekiel.AddChapter(new Chapter(21));	//26
			lEzekiel.AddChapter(new Chapter(36));	//27
			lEzekiel.AddChapter(new Chapter(26));	//28
			lEzekiel.AddChapter(new Chapter(21));	//29
			lEzekiel.AddChapter(new Chapter(26));	//30
			lEzekiel.AddChapter(new Chapter(18));	//31
			lEzekiel.AddChapter(new Chapter(32));	//32
			lEzekiel.AddChapter(new Chapter(33));	//33
			lEzekiel.AddChapter(new Chapter(31));	//34
			lEzekiel.AddChapter(new Chapter(15));	//35
			lEzekiel.AddChapter(new Chapter(38));	//36
			lEzekiel.AddChapter(new Chapter(28));	//37
			lEzekiel.AddChapter(new Chapter(23));	//38
			lEzekiel.AddChapter(new Chapter(29));	//39
			lEzekiel.AddChapter(new Chapter(49));	//40
			lEzekiel.AddChapter(new Chapter(26));	//41
			lEzekiel.AddChapter(new Chapter(20));	//42
			lEzekiel.AddChapter(new Chapter(27));	//43
			lEzekiel.AddChapter(new Chapter(31));	//44
			lEzekiel.AddChapter(new Chapter(25));	//45
			lEzekiel.AddChapter(new Chapter(24));	//46
			lEzekiel.AddChapter(new Chapter(23));	//47
			lEzekiel.AddChapter(new Chapter(35));	//48
			// Ezekiel becomes Books[25] after 48 AddChapter calls.
			AddBook(lEzekiel);

			//Daniel
			Book lDaniel = new Book("Daniel");
			// The 12 Daniel values total 357. Its AddBook is the 27th, so the book is Books[26].
			lDaniel.AddChapter(new Chapter(21));	//1
			lDaniel.AddChapter(new Chapter(49));	//2
			lDaniel.AddChapter(new Chapter(30));	//3
			lDaniel.AddChapter(new Chapter(37));	//4
			lDaniel.AddChapter(new Chapter(31));	//5
			lDaniel.AddChapter(new Chapter(28));	//6
			lDaniel.AddChapter(new Chapter(28));	//7
			lDaniel.AddChapter(new Chapter(27));	//8
			lDaniel.AddChapter(new Chapter(27));	//9
			lDaniel.AddChapter(new Chapter(21));	//10
			lDaniel.AddChapter(new Chapter(45));	//11
			lDaniel.AddChapter(new Chapter(13));	//12
			AddBook(lDaniel);

			//Hosea
			Book lHosea = new Book("Hosea");
			// The 14 Hosea values total 197, with Chapter(5) as the smallest. The book becomes
			// Books[27].
			lHosea.AddChapter(new Chapter(11));	//1
			lHosea.AddChapter(new Chapter(23));	//2
			lHosea.AddChapter(new Chapter(5));	//3
			lHosea.AddChapter(new Chapter(19));	//4
			lHosea.AddChapter(new Chapter(15));	//5
			lHosea.AddChapter(new Chapter(11));	//6
			lHosea.AddChapter(new Chapter(16));	//7
			lHosea.AddChapter(new Chapter(14));	//8
			lHosea.AddChapter(new Chapter(17));	//9
			lHosea.AddChapter(new Chapter(15));	//10
			lHosea.AddChapter(new Chapter(12));	//11
			lHosea.AddChapter(new Chapter(14));	//12
			lHosea.AddChapter(new Chapter(16));	//13
			lHosea.AddChapter(new Chapter(9));	//14
			AddBook(lHosea);

			//Joel
			Book lJoel = new Book("Joel");
			// Joel is a three-call block: 20 + 32 + 21 = 73. It is appended as Books[28].
			lJoel.AddChapter(new Chapter(20));	//1
			lJoel.AddChapter(new Chapter(32));	//2
			lJoel.AddChapter(new Chapter(21));	//3
			AddBook(lJoel);

			//Amos
			Book lAmos = new Book("Amos");
			// The nine Amos values total 146, and the book becomes Books[29].
			lAmos.AddChapter(new Chapter(15));	//1
			lAmos.AddChapter(new Chapter(16));	//2
			lAmos.AddChapter(new Chapter(15));	//3
			lAmos.AddChapter(new Chapter(13));	//4
			lAmos.AddChapter(new Chapter(27));	//5
			lAmos.AddChapter(new Chapter(14));	//6
			lAmos.AddChapter(new Chapter(17));	//7
			lAmos.AddChapter(new Chapter(14));	//8
			lAmos.AddChapter(new Chapter(15));	//9
			AddBook(lAmos);

			//Obadiah
			Book lObad = new Book("Obadiah");
			// Obadiah is the first of five blocks that make exactly one AddChapter call; the
			// others are Philemon, II John, III John and Jude. The single call still goes before
			// AddBook. The book is Books[30].
			lObad.AddChapter(new Chapter(21));	//1
			AddBook(lObad);

			//Jonah
			Book lJonah = new Book("Jonah");
			// Jonah's four values total 17 + 10 + 10 + 11 = 48. The book becomes Books[31].
			lJonah.AddChapter(new Chapter(17));	//1
			lJonah.AddChapter(new Chapter(10));	//2
			lJonah.AddChapter(new Chapter(10));	//3
			lJonah.AddChapter(new Chapter(11));	//4
			AddBook(lJonah);

			//Micah
			Book lMicah = new Book("Micah");
			// The seven Micah values total 105, and the book is appended as Books[32].
			lMicah.AddChapter(new Chapter(16));	//1
			lMicah.AddChapter(new Chapter(13));	//2
			lMicah.AddChapter(new Chapter(12));	//3
			lMicah.AddChapter(new Chapter(13));	//4
			lMicah.AddChapter(new Chapter(15));	//5
			lMicah.AddChapter(new Chapter(16));	//6
			lMicah.AddChapter(new Chapter(20));	//7
			AddBook(lMicah);

			//Nahum
			Book lNahum = new Book("Nahum");
			// Nahum's three values total 15 + 13 + 19 = 47, and the book becomes Books[33].
			lNahum.AddChapter(new Chapter(15));	//1
			lNahum.AddChapter(new Chapter(13));	//2
			lNahum.AddChapter(new Chapter(19));	//3
			AddBook(lNahum);

			//Habakkuk
			Book lHabakkuk = new Book("Habakkuk");
			// Habakkuk's three values total 17 + 20 + 19 = 56, and the book becomes Books[34].
			lHabakkuk.AddChapter(new Chapter(17));	//1
			lHabakkuk.AddChapter(new Chapter(20));	//2
			lHabakkuk.AddChapter(new Chapter(19));	//3
			AddBook(lHabakkuk);

			//Zephaniah
			Book lZeph = new Book("Zephaniah");
			// Zephaniah's three values total 18 + 15 + 20 = 53, and the book becomes Books[35].
			lZeph.AddChapter(new Chapter(18));	//1
			lZeph.AddChapter(new Chapter(15));	//2
			lZeph.AddChapter(new Chapter(20));	//3
			AddBook(lZeph);

			//Haggai
			Book lHaggai = new Book("Haggai");
			// Haggai has two calls, 15 + 23 = 38, and becomes Books[36].
			lHaggai.AddChapter(new Chapter(15));	//1
			lHaggai.AddChapter(new Chapter(23));	//2
			AddBook(lHaggai);

			//Zechariah
			Book lZech = new Book("Zechariah");
			// The 14 Zechariah values total 211, and the book is appended as Books[37].
			lZech.AddChapter(new Chapter(21));	//1
			lZech.AddChapter(new Chapter(13));	//2
			lZech.AddChapter(new Chapter(10));	//3
			lZech.AddChapter(new Chapter(14));	//4
			lZech.AddChapter(new Chapter(11));	//5
			lZech.AddChapter(new Chapter(15));	//6
			lZech.AddChapter(new Chapter(14));	//7
			lZech.AddChapter(new Chapter(23));	//8
			lZech.AddChapter(new Chapter(17));	//9
			lZech.AddChapter(new Chapter(12));	//10
			lZech.AddChapter(new Chapter(17));	//11
			lZech.AddChapter(new Chapter(14));	//12
			lZech.AddChapter(new Chapter(9));	//13
			lZech.AddChapter(new Chapter(21));	//14
			AddBook(lZech);

			//Malachi
			Book lMalachi = new Book("Malachi");
			lMalachi.AddChapter(new Chapter(14));	//1
			lMalachi.AddChapter(new Chapter(17));	//2
			lMalachi.AddChapter(new Chapter(18));	//3
			lMalachi.AddChapter(new Chapter(6));	//4
			// Malachi is the 39th AddBook, so it is Books[38]. Its four values total 14 + 17 + 18
			// + 6 = 55. The next block, Matthew, becomes Books[39], and the 27 blocks from there
			// to the end fill indexes 39 through 65.
			AddBook(lMalachi);

			//Matthew
			Book lMatt = new Book("Matthew");
			// Matthew has 28 AddChapter calls and becomes Books[39]. It is built by the same
			// build, fill and append pattern as every block above it.
			lMatt.AddChapter(new Chapter(25));	//1
			lMatt.AddChapter(new Chapter(23));	//2
			lMatt.AddChapter(new Chapter(17));	//3
			lMatt.AddChapter(new Chapter(25));	//4
			lMatt.AddChapter(new Chapter(48));	//5
			lMatt.AddChapter(new Chapter(34));	//6
			lMatt.AddChapter(new Chapter(29));	//7
			lMatt.AddChapter(new Chapter(34));	//8
			lMatt.AddChapter(new Chapter(38));	//9
			lMatt.AddChapter(new Chapter(42));	//10
			lMatt.AddChapter(new Chapter(30));	//11
			lMatt.AddChapter(new Chapter(50));	//12
			lMatt.AddChapter(new Chapter(58));	//13
			lMatt.AddChapter(new Chapter(36));	//14
			lMatt.AddChapter(new Chapter(39));	//15
			lMatt.AddChapter(new Chapter(28));	//16
			lMatt.AddChapter(new Chapter(27));	//17
			lMatt.AddChapter(new Chapter(35));	//18
			lMatt.AddChapter(new Chapter(30));	//19
			lMatt.AddChapter(new Chapter(34));	//20
			lMatt.AddChapter(new Chapter(46));	//21
			lMatt.AddChapter(new Chapter(46));	//22
			lMatt.AddChapter(new Chapter(39));	//23
			lMatt.AddChapter(new Chapter(51));	//24
			lMatt.AddChapter(new Chapter(46));	//25
			// Chapter(75) is the largest value in Matthew, followed by Chapter(66) at the 27th
			// call.
			lMatt.AddChapter(new Chapter(75));	//26
			lMatt.AddChapter(new Chapter(66));	//27
			lMatt.AddChapter(new Chapter(20));	//28
			AddBook(lMatt);

			//Mark
			Book lMark = new Book("Mark");
			// The 16 Mark values total 678: 192 after five calls and 611 after Chapter(72) at the
			// 14th. The book becomes Books[40].
			lMark.AddChapter(new Chapter(45));	//1
			lMark.AddChapter(new Chapter(28));	//2
			lMark.AddChapter(new Chapter(35));	//3
			lMark.AddChapter(new Chapter(41));	//4
			lMark.AddChapter(new Chapter(43));	//5
			lMark.AddChapter(new Chapter(56));	//6
			lMark.AddChapter(new Chapter(37));	//7
			lMark.AddChapter(new Chapter(38));	//8
			lMark.AddChapter(new Chapter(50));	//9
			lMark.AddChapter(new Chapter(52));	//10
			lMark.AddChapter(new Chapter(33));	//11
			lMark.AddChapter(new Chapter(44));	//12
			lMark.AddChapter(new Chapter(37));	//13
			lMark.AddChapter(new Chapter(72));	//14
			lMark.AddChapter(new Chapter(47));	//15
			lMark.AddChapter(new Chapter(20));	//16
			AddBook(lMark);

			//Luke
			Book lLuke = new Book("Luke");
			// Chapter(80) is the first call in Luke and the largest value in that block. The block
			// has 24 calls and becomes Books[41].
			lLuke.AddChapter(new Chapter(80));	//1
			lLuke.AddChapter(new Chapter(52));	//2
			lLuke.AddChapter(new Chapter(38));	//3
			lLuke.AddChapter(new Chapter(44));	//4
			lLuke.AddChapter(new Chapter(39));	//5
			lLuke.AddChapter(new Chapter(49));	//6
			lLuke.AddChapter(new Chapter(50));	//7
			lLuke.AddChapter(new Chapter(56));	//8
			lLuke.AddChapter(new Chapter(62));	//9
			lLuke.AddChapter(new Chapter(42));	//10
			lLuke.AddChapter(new Chapter(54));	//11
			lLuke.AddChapter(new Chapter(59));	//12
			lLuke.AddChapter(new Chapter(35));	//13
			lLuke.AddChapter(new Chapter(35));	//14
			lLuke.AddChapter(new Chapter(32));	//15
			lLuke.AddChapter(new Chapter(31));	//16
			lLuke.AddChapter(new Chapter(37));	//17
			lLuke.AddChapter(new Chapter(43));	//18
			lLuke.AddChapter(new Chapter(48));	//19
			lLuke.AddChapter(new Chapter(47));	//20
			lLuke.AddChapter(new Chapter(38));	//21
			lLuke.AddChapter(new Chapter(71));	//22
			lLuke.AddChapter(new Chapter(56));	//23
			lLuke.AddChapter(new Chapter(53));	//24
			AddBook(lLuke);

			//John
			Book lJohn = new Book("John");
			// The 21 values in this block total 879. It is appended as Books[42], and it is a
			// separate entry from the later one-chapter blocks whose names also contain "John".
			lJohn.AddChapter(new Chapter(51));	//1
			lJohn.AddChapter(new Chapter(25));	//2
			lJohn.AddChapter(new Chapter(36));	//3
			lJohn.AddChapter(new Chapter(54));	//4
			lJohn.AddChapter(new Chapter(47));	//5
			lJohn.AddChapter(new Chapter(71));	//6
			lJohn.AddChapter(new Chapter(53));	//7
			lJohn.AddChapter(new Chapter(59));	//8
			lJohn.AddChapter(new Chapter(41));	//9
			lJohn.AddChapter(new Chapter(42));	//10
			lJohn.AddChapter(new Chapter(57));	//11
			lJohn.AddChapter(new Chapter(50));	//12
			lJohn.AddChapter(new Chapter(38));	//13
			lJohn.AddChapter(new Chapter(31));	//14
			lJohn.AddChapter(new Chapter(27));	//15
			lJohn.AddChapter(new Chapter(33));	//16
			lJohn.AddChapter(new Chapter(26));	//17
			lJohn.AddChapter(new Chapter(40));	//18
			lJohn.AddChapter(new Chapter(42));	//19
			lJohn.AddChapter(new Chapter(31));	//20
			lJohn.AddChapter(new Chapter(25));	//21
			AddBook(lJohn);

			//Acts
			Book lActs = new Book("Acts");
			lActs.AddChapter(new Chapter(26));	//1
			lActs.AddChapter(new Chapter(47));	//2
			lActs.AddChapter(new Chapter(26));	//3
			lActs.AddChapter(new Chapter(37));	//4
			lActs.AddChapter(new Chapter(42));	//5
			lActs.AddChapter(new Chapter(15));	//6
			// Chapter(60) is the largest value in Acts. The block has 28 calls and becomes
			// Books[43].
			lActs.AddChapter(new Chapter(60));	//7
			lActs.AddChapter(new Chapter(40));	//8
			lActs.AddChapter(new Chapter(43));	//9
			lActs.AddChapter(new Chapter(48));	//10
			lActs.AddChapter(new Chapter(30));	//11
			lActs.AddChapter(new Chapter(25));	//12
			lActs.AddChapter(new Chapter(52));	//13
			lActs.AddChapter(new Chapter(28));	//14
			lActs.AddChapter(new Chapter(41));	//15
			lActs.AddChapter(new Chapter(40));	//16
			lActs.AddChapter(new Chapter(34));	//17
			lActs.AddChapter(new Chapter(28));	//18
			lActs.AddChapter(new Chapter(41));	//19
			lActs.AddChapter(new Chapter(38));	//20
			lActs.AddChapter(new Chapter(40));	//21
			lActs.AddChapter(new Chapter(30));	//22
			lActs.AddChapter(new Chapter(35));	//23
			lActs.AddChapter(new Chapter(27));	//24
			lActs.AddChapter(new Chapter(27));	//25
			lActs.AddChapter(new Chapter(32));	//26
			lActs.AddChapter(new Chapter(44));	//27
			lActs.AddChapter(new Chapter(31));	//28
			AddBook(lActs);

			//Romans
			Book lRom = new Book("Romans");
			// The 16 Romans values total 433, and the book becomes Books[44].
			lRom.AddChapter(new Chapter(32));	//1
			lRom.AddChapter(new Chapter(29));	//2
			lRom.AddChapter(new Chapter(31));	//3
			lRom.AddChapter(new Chapter(25));	//4
			lRom.AddChapter(new Chapter(21));	//5
			lRom.AddChapter(new Chapter(23));	//6
			lRom.AddChapter(new Chapter(25));	//7
			lRom.AddChapter(new Chapter(39));	//8
			lRom.AddChapter(new Chapter(33));	//9
			lRom.AddChapter(new Chapter(21));	//10
			lRom.AddChapter(new Chapter(36));	//11
			lRom.AddChapter(new Chapter(21));	//12
			lRom.AddChapter(new Chapter(14));	//13
			lRom.AddChapter(new Chapter(23));	//14
			lRom.AddChapter(new Chapter(33));	//15
			lRom.AddChapter(new Chapter(27));	//16
			AddBook(lRom);

			//I Cor
			Book lOneCor = new Book("I Corinthians");
			// "I Corinthians" becomes Books[45] after 16 calls. Its largest value, Chapter(58), is
			// the 15th call.
			lOneCor.AddChapter(new Chapter(31));	//1
			lOneCor.AddChapter(new Chapter(16));	//2
			lOneCor.AddChapter(new Chapter(23));	//3
			lOneCor.AddChapter(new Chapter(21));	//4
			lOneCor.AddChapter(new Chapter(13));	//5
			lOneCor.AddChapter(new Chapter(20));	//6
			lOneCor.AddChapter(new Chapter(40));	//7
			lOneCor.AddChapter(new Chapter(13));	//8
			lOneCor.AddChapter(new Chapter(27));	//9
			lOneCor.AddChapter(new Chapter(33));	//10
			lOneCor.AddChapter(new Chapter(34));	//11
			lOneCor.AddChapter(new Chapter(31));	//12
			lOneCor.AddChapter(new Chapter(13));	//13
			lOneCor.AddChapter(new Chapter(40));	//14
			lOneCor.AddChapter(new Chapter(58));	//15
			lOneCor.AddChapter(new Chapter(24));	//16
			AddBook(lOneCor);

			//II Cor
			Book lTwoCor = new Book("II Corinthians");
			// "II Corinthians" has 13 calls and becomes Books[46]. Values range from 14 to 33.
			lTwoCor.AddChapter(new Chapter(24));	//1
			lTwoCor.AddChapter(new Chapter(17));	//2
			lTwoCor.AddChapter(new Chapter(18));	//3
			lTwoCor.AddChapter(new Chapter(18));	//4
			lTwoCor.AddChapter(new Chapter(21));	//5
			lTwoCor.AddChapter(new Chapter(18));	//6
			lTwoCor.AddChapter(new Chapter(16));	//7
			lTwoCor.AddChapter(new Chapter(24));	//8
			lTwoCor.AddChapter(new Chapter(15));	//9
			lTwoCor.AddChapter(new Chapter(18));	//10
			lTwoCor.AddChapter(new Chapter(33));	//11
			lTwoCor.AddChapter(new Chapter(21));	//12
			lTwoCor.AddChapter(new Chapter(14));	//13
			AddBook(lTwoCor);

			//Galatians
			Book lGal = new Book("Galatians");
			// Galatians' six values total 149, and the book becomes Books[47].
			lGal.AddChapter(new Chapter(24));	//1
			lGal.AddChapter(new Chapter(21));	//2
			lGal.AddChapter(new Chapter(29));	//3
			lGal.AddChapter(new Chapter(31));	//4
			lGal.AddChapter(new Chapter(26));	//5
			lGal.AddChapter(new Chapter(18));	//6
			AddBook(lGal);

			//Ephesians
			Book lEph = new Book("Ephesians");
			// Ephesians' six values total 155, and the book becomes Books[48].
			lEph.AddChapter(new Chapter(23));	//1
			lEph.AddChapter(new Chapter(22));	//2
			lEph.AddChapter(new Chapter(21));	//3
			lEph.AddChapter(new Chapter(32));	//4
			lEph.AddChapter(new Chapter(33));	//5
			lEph.AddChapter(new Chapter(24));	//6
			AddBook(lEph);

			//Philippians
			Book lPhilip = new Book("Philippians");
			// Philippians' four values total 30 + 30 + 21 + 23 = 104, and the book becomes
			// Books[49].
			lPhilip.AddChapter(new Chapter(30));	//1
			lPhilip.AddChapter(new Chapter(30));	//2
			lPhilip.AddChapter(new Chapter(21));	//3
			lPhilip.AddChapter(new Chapter(23));	//4
			AddBook(lPhilip);

			//Colossians
			Book lColos = new Book("Colossians");
			// Colossians' four values total 29 + 23 + 25 + 18 = 95, and the book becomes
			// Books[50].
			lColos.AddChapter(new Chapter(29));	//1
			lColos.AddChapter(new Chapter(23));	//2
			lColos.AddChapter(new Chapter(25));	//3
			lColos.AddChapter(new Chapter(18));	//4
			AddBook(lColos);

			//I Thessalonians
			Book lOneThess = new Book("I Thessalonians");
			// "I Thessalonians" has five values totaling 89 and becomes Books[51].
			lOneThess.AddChapter(new Chapter(10));	//1
			lOneThess.AddChapter(new Chapter(20));	//2
			lOneThess.AddChapter(new Chapter(13));	//3
			lOneThess.AddChapter(new Chapter(18));	//4
			lOneThess.AddChapter(new Chapter(28));	//5
			AddBook(lOneThess);

			//II Thessalonians
			Book lTwoThess = new Book("II Thessalonians");
			// "II Thessalonians" has three values, 12 + 17 + 18 = 47, and becomes Books[52].
			lTwoThess.AddChapter(new Chapter(12));	//1
			lTwoThess.AddChapter(new Chapter(17));	//2
			lTwoThess.AddChapter(new Chapter(18));	//3
			AddBook(lTwoThess);

			//I Timothy
			Book lOneTim = new Book("I Timothy");
			// "I Timothy" has six values totaling 113 and becomes Books[53].
			lOneTim.AddChapter(new Chapter(20));	//1
			lOneTim.AddChapter(new Chapter(15));	//2
			lOneTim.AddChapter(new Chapter(16));	//3
			lOneTim.AddChapter(new Chapter(16));	//4
			lOneTim.AddChapter(new Chapter(25));	//5
			lOneTim.AddChapter(new Chapter(21));	//6
			AddBook(lOneTim);

			//II Timothy
			Book lTwoTim = new Book("II Timothy");
			// "II Timothy" has four values, 18 + 26 + 17 + 22 = 83, and becomes Books[54].
			lTwoTim.AddChapter(new Chapter(18));	//1
			lTwoTim.AddChapter(new Chapter(26));	//2
			lTwoTim.AddChapter(new Chapter(17));	//3
			lTwoTim.AddChapter(new Chapter(22));	//4
			AddBook(lTwoTim);

			//Titus
			Book lTitus = new Book("Titus");
			// Titus has three values, 16 + 15 + 15 = 46, and becomes Books[55].
			lTitus.AddChapter(new Chapter(16));	//1
			lTitus.AddChapter(new Chapter(15));	//2
			lTitus.AddChapter(new Chapter(15));	//3
			AddBook(lTitus);

			//Philemon
			Book lPhilemon = new Book("Philemon");
			// Philemon has one call, Chapter(25), and becomes Books[56].
			lPhilemon.AddChapter(new Chapter(25));	//1
			AddBook(lPhilemon);

			//Hebrews
			Book lHeb = new Book("Hebrews");
			// The 13 Hebrews values total 303: 101 after six calls and 249 after eleven. The book
			// becomes Books[57].
			lHeb.AddChapter(new Chapter(14));	//1
			lHeb.AddChapter(new Chapter(18));	//2
			lHeb.AddChapter(new Chapter(19));	//3
			lHeb.AddChapter(new Chapter(16));	//4
			lHeb.AddChapter(new Chapter(14));	//5
			lHeb.AddChapter(new Chapter(20));	//6
			lHeb.AddChapter(new Chapter(28));	//7
			lHeb.AddChapter(new Chapter(13));	//8
			lHeb.AddChapter(new Chapter(28));	//9
			lHeb.AddChapter(new Chapter(39));	//10
			lHeb.AddChapter(new Chapter(40));	//11
			lHeb.AddChapter(new Chapter(29));	//12
			lHeb.AddChapter(new Chapter(25));	//13
			AddBook(lHeb);

			//James
			Book lJames = new Book("James");
			// James has five values totaling 108 and becomes Books[58].
			lJames.AddChapter(new Chapter(27));	//1
			lJames.AddChapter(new Chapter(26));	//2
			lJames.AddChapter(new Chapter(18));	//3
			lJames.AddChapter(new Chapter(17));	//4
			lJames.AddChapter(new Chapter(20));	//5
			AddBook(lJames);

			//I Peter
			Book lOnePet = new Book("I Peter");
			// "I Peter" has five values totaling 105 and becomes Books[59].
			lOnePet.AddChapter(new Chapter(25));	//1
			lOnePet.AddChapter(new Chapter(25));	//2
			lOnePet.AddChapter(new Chapter(22));	//3
			lOnePet.AddChapter(new Chapter(19));	//4
			lOnePet.AddChapter(new Chapter(14));	//5
			AddBook(lOnePet);

			//II Peter
			Book lTwoPet = new Book("II Peter");
			// "II Peter" has three values, 21 + 22 + 18 = 61, and becomes Books[60].
			lTwoPet.AddChapter(new Chapter(21));	//1
			lTwoPet.AddChapter(new Chapter(22));	//2
			lTwoPet.AddChapter(new Chapter(18));	//3
			AddBook(lTwoPet);

			//I John
			Book lOnejohn = new Book("I John");
			// "I John" has five values totaling 105 and becomes Books[61].
			lOnejohn.AddChapter(new Chapter(10));	//1
			lOnejohn.AddChapter(new Chapter(29));	//2
			lOnejohn.AddChapter(new Chapter(24));	//3
			lOnejohn.AddChapter(new Chapter(21));	//4
			lOnejohn.AddChapter(new Chapter(21));	//5
			AddBook(lOnejohn);

			//II John
			Book lTwojohn = new Book("II John");
			// "II John" makes a single call, Chapter(13), and becomes Books[62].
			lTwojohn.AddChapter(new Chapter(13));	//1
			AddBook(lTwojohn);

			//III John
			Book lThreejohn = new Book("III John");
			// "III John" makes a single call, Chapter(14), and becomes Books[63].
			lThreejohn.AddChapter(new Chapter(14));	//1
			AddBook(lThreejohn);

			//Jude
			Book lJude = new Book("Jude");
			// Jude makes a single call, Chapter(25), and becomes Books[64].
			lJude.AddChapter(new Chapter(25));	//1
			AddBook(lJude);

			//Revelation
			Book lRevl = new Book("Revelation of John");
			// The Book here is named "Revelation of John", the full literal, so a name lookup for
			// the last book must use that exact string. Its 22 values total 404.
			lRevl.AddChapter(new Chapter(20));	//1
			lRevl.AddChapter(new Chapter(29));	//2
			lRevl.AddChapter(new Chapter(22));	//3
			lRevl.AddChapter(new Chapter(11));	//4
			lRevl.AddChapter(new Chapter(14));	//5
			lRevl.AddChapter(new Chapter(17));	//6
			lRevl.AddChapter(new Chapter(17));	//7
			lRevl.AddChapter(new Chapter(13));	//8
			lRevl.AddChapter(new Chapter(21));	//9
			lRevl.AddChapter(new Chapter(11));	//10
			lRevl.AddChapter(new Chapter(19));	//11
			lRevl.AddChapter(new Chapter(17));	//12
			lRevl.AddChapter(new Chapter(18));	//13
			lRevl.AddChapter(new Chapter(20));	//14
			lRevl.AddChapter(new Chapter(8));	//15
			lRevl.AddChapter(new Chapter(21));	//16
			lRevl.AddChapter(new Chapter(18));	//17
			lRevl.AddChapter(new Chapter(24));	//18
			lRevl.AddChapter(new Chapter(21));	//19
			lRevl.AddChapter(new Chapter(15));	//20
			lRevl.AddChapter(new Chapter(27));	//21
			lRevl.AddChapter(new Chapter(21));	//22
			// This last AddBook makes Revelation Books[65] and leaves the list with 66 elements
			// when the constructor returns. A new block added after this line would get index 66.
			// One inserted earlier would push every following book up by one.
			AddBook(lRevl);
		}

		/// <summary>
		/// method to add a book to the canon
		/// </summary>
		/// <param name="vBook">the book to be added to the canon</param>
		private static void AddBook(Book vBook)
		{
			// ArrayList.Add appends at the end, which is why the order of AddBook calls becomes
			// the index order in Books. Nothing here checks for null or repeats. A null argument
			// would be stored as a null element, and the same Book passed twice would appear
			// twice.
			sBooks.Add(vBook);
		}

		/// <summary>
		/// this method will return an array of books in the canon.
		/// </summary>
		public static ArrayList Books
		{
			// Only a getter is declared, so callers cannot assign a different list to sBooks. They
			// can still change the list they receive.
			get
			{
				// Returns the field itself, not a copy. Any Add, Remove, Clear or Sort a caller
				// makes on the result changes what every later reader of Books sees, including the
				// indexes described above. The first read of Books triggers the static constructor
				// if it has not run yet, so the result is already filled.
				return sBooks;
			}
		}
	}
}
