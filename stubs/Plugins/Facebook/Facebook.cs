// Stand-in for the Facebook plug-in: the scripts only name its namespace.
namespace Facebook.Unity { }
