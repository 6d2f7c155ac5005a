namespace AppBootstrap {
    /// <summary>
    /// STAND-IN. The program's own strings are hidden from a reader and served by id. This stand-in
    /// decodes nothing and holds no strings: Get returns a one-character placeholder made from the id
    /// (the character whose code is the id), so callers that use a string as a one-character marker
    /// still run.
    /// </summary>
    internal static class StringDecoder {
        public static string Get(int id) {
            return ((char)id).ToString();
        }
    }
}
