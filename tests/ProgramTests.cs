/*
 * Tests the program end to end: the constructor writes a small generated Go source into a fresh
 * temporary folder, each test runs the entry point with flags, and it checks the printed errors
 * and the rewritten output file.
 */
using System;
using System.IO;
using System.Reflection;
using Xunit;

namespace protoPostHandle.Tests
{
    public class ProgramTests
    {
        /// <summary>
        /// The descriptor name appears twice, so the expected output shows that every occurrence is
        /// renamed.
        /// </summary>
        const string Go = "var fileDescriptor0 = []byte{0x1f}\nfunc init() { proto.RegisterFile(\"a.proto\", fileDescriptor0) }\n";
        readonly string dir = Directory.CreateTempSubdirectory().FullName;

        public ProgramTests()
        {
            File.WriteAllText(Path("a.pb.go"), Go);
        }

        string Path(string name)
        {
            return System.IO.Path.Combine(dir, name);
        }

        // Runs the program as a user does, through its entry point, and returns what it printed.
        string Run(params string[] args)
        {
            var output = new StringWriter();
            Console.SetOut(output);
            // Entry points are static, so the target is null, and the flags are passed as Main's
            // single string array.
            Assembly.Load("protoPostHandle").EntryPoint.Invoke(null, new object[] { args });
            return output.ToString();
        }

        [Fact]
        public void RenamesEveryDescriptorAndTruncatesOutput()
        {
            // The output file starts longer than the result, so any leftover text fails the
            // equality check.
            File.WriteAllText(Path("out.pb.go"), Go + Go + "old tail");
            Run("-src", Path("a.pb.go"), "-descName", "fileDescriptor_a", "-out", Path("out.pb.go"));
            Assert.Equal(Go.Replace("fileDescriptor0", "fileDescriptor_a"), File.ReadAllText(Path("out.pb.go")));
        }

        [Fact]
        public void ReportsUnknownTokenAndKeepsParsing()
        {
            string printed = Run("stray", "-src", Path("a.pb.go"), "-descName", "d", "-out", Path("out.pb.go"));
            Assert.Equal("error param stray" + Environment.NewLine, printed);
            Assert.True(File.Exists(Path("out.pb.go")));
        }

        [Fact]
        public void LastFlagStopsParsingRepeatedFlagWinsUnsetWritesNothing()
        {
            // The trailing -src has no value, and the later -descName is expected to override the
            // earlier one.
            string printed = Run("-src", Path("a.pb.go"), "-descName", "first", "-out", Path("out.pb.go"), "-descName", "second", "-src");
            Assert.Equal("error param -src" + Environment.NewLine, printed);
            Assert.Equal(Go.Replace("fileDescriptor0", "second"), File.ReadAllText(Path("out.pb.go")));

            // Without -descName, no output file is expected.
            Run("-src", Path("a.pb.go"), "-out", Path("unset.pb.go"));
            Assert.False(File.Exists(Path("unset.pb.go")));
        }
    }
}
