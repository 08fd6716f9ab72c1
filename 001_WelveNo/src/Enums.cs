/** Different methods to calculate heuristics.
 * The heuristic, often referred to as \a H (in most literature it is simply 'h', but in this documentation h is reserved for graph nodes) is the estimated cost from a node to the target.
 * It is what sets A* (A star) apart from Dijkstras algorithm. Dijkstra is equivalent to A* with the Heuristic euclidian and the Heuristic Scale set to zero.
 * A higher Heuristic Scale than 1 usually results in faster pathfinding, but the paths may no longer be the shortest possible paths.
 * If the Heuristic Scale is greater than zero, but lower than 1, the paths will also be fairly good, and it may search substentially fewer nodes than when using a scale of 1 or higher.\n
 * The Euclidean and Manhattan metrics are equally fast to calculate (but Euclidean is much slower when using Pathfinding.GridGraph.Bounded or Pathfinding.GridGraph.XZOutOfBoundsPenalty).\n
 * Different heuristics are better suited in different situations.\n
 * Euclidean heuristic is most accurate for area-free pathfinding, and the cost
 * for each node is precomputed (when not using Pathfinding.GridGraph.Bounded), so it is relatively fast by default.
 * But when using Pathfinding.GridGraph.Bounded or Pathfinding.GridGraph.XZOutOfBoundsPenalty, the cost must be calculated during the search which slows it down a bit.
 *
 * Manhattan heuristic is faster, but can only give 90 degree turns, which makes the paths zigzag much more than necessary using a grid.
 * Recommended for stylized games since it usually produces very appealing paths.
 * Also known as 'Taxicab geometry'.
 *
 * \see <a href="https://en.wikipedia.org/wiki/Taxicab_geometry">
 * Wikipedia: Taxicab Geometry (Manhattan)</a>
 *
 * \see <a href="https://en.wikipedia.org/wiki/Euclidean_distance">
 * Wikipedia: Euclidian Geometry (Euclidian)</a>
 */
public enum Heuristic {
	/// <summary>
	/// Declaration order fixes the values: Manhattan 0, DiagonalManhattan 1, Euclidean 2, None 3.
	/// Unity stores enum fields as these numbers, so inserting a member here would change settings
	/// that are already saved.
	/// </summary>
	Manhattan,
	DiagonalManhattan,
	Euclidean,
	None
}

/** Which graph updates to run.
 *
 * \see #graphUpdateThreading
 */
public enum GraphUpdateThreading {
	/** Default behaviour, runs on the Unity thread, inbetween AI calculations */
	UnityThread,
	/** Runs entirely inside a separate thread */
	SeparateThread,
	/** First calls an initialization step on the Unity thread before recalculating nodes on a separate thread.
	 * Use this most for most updates for local updates, recalculations, etc. Where you do not access the Unity API but still expect it to run quickly */
	SeparateAndUnityInit
}

/// <summary>
/// Each non-negative member equals the number of extra pathfinding threads, so the total including
/// the Unity thread is the value plus one. For example, Eight gives nine threads in all.
/// </summary>
public enum ThreadCount
{
	/** Automatically chooses an appropriate number of threads to use depending on the current platform.
	 * \note This will not take into account the core count of the machine, that is however how it works when publishing standalone games.
	 */
	AutomaticLowLoad = -1,	//!< Do not use directly. Only for the editor. Try not to use any multithreading on less than dual cores
	/// <summary>
	/// Negative values keep both automatic choices apart from every real count, so code that reads
	/// a count from this enum must handle these two first.
	/// </summary>
	AutomaticHighLoad = -2, //!< Do not use directly. Only for the editor. Will allocate threads for all CPUs that are not dual cores
	None = 0,	//!< Do not use multithreaded pathfinding. This is also referred to as singlethreaded mode
	One = 1,	//!< Use 1 additional pathfinding thread. 2 threads in total including normal Unity thread
	Two = 2,	//!< Use 2 pathfinding threads. 3 threads in total including Unity thread
    Three = 3,  //!< Use 3 pathfinding threads
    Four = 4,   //!< Use 4 pathfinding threads
    Five = 5,   //!< Use 5 pathfinding threads
    Six = 6,    //!< Use 6 pathfinding threads
    Seven = 7,  //!< Use 7 pathfinding threads
    Eight = 8   //!< Use 8 pathfinding threads
}


/// <summary>
/// Values follow declaration order, from Areas at 0 to Tags at 6, so inserting a mode renumbers
/// every later one in saved settings.
/// </summary>
public enum GraphDebugMode {
	Areas,
	G,
	H,
	F,
	Penalty,
	Connections,
    Tags,
}

/// <summary>
/// The values are explicit, and NotCalculated is 0, so a state left at its default reads as not yet
/// calculated. Only Complete (2) means a full result. Partial (3) is a shortened one, so checking
/// only that the state is not Error still lets partial paths through.
/// </summary>
public enum PathCompleteState
{
	/** The path has not yet been calculated.
	 * Often used to tell how far the calculation has come for path types that are calculated over several frames, for example #Pathfinding.FloodPath */
	NotCalculated = 0,
	/** The path could not be found.
	 * Usually because A* search could not find a valid path. Deep inside the pathfinding system this is always represented as a path that returns true in \link Pathfinding.Path.error path.error\endlink.
	 * More information can be found by looking at path's Pathfinding.Path.errorLog variable. Or by handling the 'OnPathComplete' event.
	 * This state is used to determine if any major error have occurred in the pathfinding calculation. */
	Error = 1,
	/** The path has been successfully calculated.
	 * This means that a valid path was found from #Pathfinding.Path.path start to the #Pathfinding.Path.path end, if a such a path exists at least */
	Complete = 2,
	/** The path was not completely calculated.
	 * Usually a partial path is returned if #Pathfinding.Path.calculatePartial is true and a certain number of nodes have been searched.
	 * This state will also be returned for paths that are missing (but use calculatePartial) because the start or target were very far from a valid node. In that case #errorLog will be non-empty */
	Partial = 3
}

/// <summary>
/// Values rise with each later stage, from Created (0) in the pool to Returned (4), so a later
/// stage always has the higher number. Created is 0, so a state left at its default reads as
/// pooled.
/// </summary>
public enum PathState
{
	/** State in the path pool */
	Created = 0,
	/** In the queue waiting to be calculated */
	PathQueue = 1,
	/** Currently being calculated */
	Processing = 2,
	/** Is being returned to the Seeker */
	ReturnQueue = 3,
	/** Has been returned, processed, all done */
	Returned = 4
}
