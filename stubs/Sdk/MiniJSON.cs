// Stand-in for the MiniJSON namespace: PlayHavenController names it and calls nothing in it.
namespace MiniJSON {
}
