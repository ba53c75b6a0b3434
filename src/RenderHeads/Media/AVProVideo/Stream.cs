/*
 * Abstract shape of a media stream: its width, height, bandwidth and URL, plus methods that return
 * lists of named chunks and lists of nested streams, each with an All variant.
 */
namespace RenderHeads.Media.AVProVideo {
    using System.Collections.Generic;
    
    public abstract class Stream {
        public struct Chunk {
            public string name;
        }

        public abstract int Width { get; }
        public abstract int Height { get; }
        public abstract int Bandwidth { get; }
        public abstract string URL { get; }

        public abstract List<Chunk> GetAllChunks();

        public abstract List<Chunk> GetChunks();

        public abstract List<Stream> GetAllStreams();

        public abstract List<Stream> GetStreams();
    }
}
