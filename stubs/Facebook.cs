// Stand-in for the Facebook SDK: Choose_Bus only imports the Facebook.Unity namespace.
namespace Facebook.Unity { static class FB { } }
