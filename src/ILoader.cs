/*
 * Loader state: a read-write IsLoading flag and three Action lists for deferred, post and physical
 * loading.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

public interface ILoader
{
    bool IsLoading { get; set; }
    IList<Action> DeferredLoading { get; }
    IList<Action> PostLoading { get; }
    IList<Action> PhysicalLoading { get; }
}
