// Stand-in for the coroutine-manager library's CM_Job: the type only (the game declares a field of it).
public class CM_Job
{
}
