class Program { static void Main(string[] a) { } }
