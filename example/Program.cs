// placeholder
class Program { static void Main() { } }
