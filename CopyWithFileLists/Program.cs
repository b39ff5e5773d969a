/*
 * A console tool with two modes: /install copies every file under a source tree into a destination
 * tree and writes the copied paths to a list file, and /uninstall reads such a list, deletes each
 * listed file and removes that file's directory if it is left empty. All three path arguments are
 * resolved against the folder holding the running executable. The list file is the only state
 * passed from an install to a later uninstall.
 */
using System;
using System.IO;
using System.Reflection;

namespace CopyWithFileLists {

    /// <summary>
    /// Thrown for a missing mode or too few arguments; Main prints only its message.
    /// </summary>
    public class UsageException : Exception {

        public UsageException( String message ) : base( message ) {
        }
    }

    class Program {

        static void Main( String[] args ) {
            try {
                if( args.Length < 1 )
                    throw new UsageException( "Invalid Arguments" );
                // ToLower makes the mode case-insensitive; arguments beyond those read are
                // ignored.
                switch( args[ 0 ].ToLower() ) {
                    case "/install":
                        if( args.Length < 4 )
                            throw new UsageException( "Invalid Arguments" );
                        Install( args[ 1 ], args[ 2 ], args[ 3 ] );
                        break;
                    case "/uninstall":
                        if( args.Length < 2 )
                            throw new UsageException( "Invalid Arguments" );
                        Uninstall( args[ 1 ] );
                        break;
                    default:
                        throw new UsageException( "Invalid Mode" );
                }
            } catch( UsageException e ) {
                Console.WriteLine( e.Message );
            } catch( Exception e ) {
                Console.WriteLine( e.Message );
            }
        }

        static void Install( String src, String dst, String filePath ) {
            Console.WriteLine( String.Format( "[ {0} -> {1} ]---->{2}", src, dst, filePath ) );
            src = src.Replace( "/", "\\" );
            dst = dst.Replace( "/", "\\" );
            // Path.Combine returns the second path unchanged when it is rooted, so absolute
            // arguments still work.
            src = Path.Combine( Path.GetDirectoryName( Assembly.GetExecutingAssembly().Location ), src );
            dst = Path.Combine( Path.GetDirectoryName( Assembly.GetExecutingAssembly().Location ), dst );
            filePath = Path.Combine( Path.GetDirectoryName( Assembly.GetExecutingAssembly().Location ), filePath );
            Console.WriteLine( String.Format( "[ {0} -> {1} ]---->{2}", src, dst, filePath ) );
            String data = String.Empty;
            // root and srcDir both start as src; root stays fixed so each file can be rebased. The
            // list is written only after the whole walk, so an exception escaping it writes no
            // list file.
            CopyFilesWithFileLists( src, src, dst, ref data );
            File.WriteAllText( filePath, data );
        }

        static void CopyFilesWithFileLists( String root, String srcDir, String dstDir, ref String data ) {
            // Subdirectories are walked before this directory's files, so deeper files come
            // earlier in the list.
            var dirs = Directory.EnumerateDirectories( srcDir );
            foreach( var dir in dirs )
                CopyFilesWithFileLists( root, dir, dstDir, ref data );
            var files = Directory.EnumerateFiles( srcDir );
            String filepath, afterfilepath;
            foreach( var file in files ) {
                // A file that fails to copy is reported and left out of the list, so uninstall
                // never deletes it.
                try {
                    filepath = file;
                    // Rebases by text substitution: with root C:\app\s, dstDir C:\app\d and file
                    // C:\app\s\x\a.txt this gives C:\app\d\x\a.txt.
                    afterfilepath = filepath.Replace( root, dstDir );
                    Directory.CreateDirectory( Path.GetDirectoryName( afterfilepath ) );
                    // Passing true overwrites an existing file at the destination.
                    File.Copy( filepath, afterfilepath, true );
                    data += afterfilepath + "\r\n";
                } catch( Exception e ) {
                    Console.WriteLine( e.Message );
                }
            }
        }

        static void Uninstall( String filePath ) {
            filePath = Path.Combine( Path.GetDirectoryName( Assembly.GetExecutingAssembly().Location ), filePath );
            using( StreamReader stream = new StreamReader( filePath ) ) {
                while(stream.Peek()>=0) {
                    // Each line has its own try, so one failed delete is printed and the rest of
                    // the list still runs.
                    try {
                        String thisFilepath = stream.ReadLine();
                        if( File.Exists( thisFilepath ) )
                            File.Delete( thisFilepath );
                        // Only the file's immediate parent is checked; emptied ancestors further
                        // up are kept.
                        String directoryPath = Path.GetDirectoryName( thisFilepath );
                        DirectoryInfo dir = new DirectoryInfo( directoryPath );
                        if( dir.GetDirectories().Length == 0 && dir.GetFiles().Length == 0 )
                            Directory.Delete( directoryPath );
                    } catch( Exception e ) {
                        Console.WriteLine( e.Message );
                    }
                }
            }
        }
    }
}
