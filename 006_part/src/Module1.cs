internal partial class Module1 {
	/// <summary>
	/// Casts both CMValidPortBundleEntrySortableCollection pointers to CMObject*, passes them to
	/// akgb and hands back the first one. Both parameters have the same declared type, so the
	/// compiler accepts a call only when o and r point to the same kind of collection. akgb itself
	/// cannot check this, since it sees only CMObject*.
	/// </summary>
	internal static unsafe SConfigStore.SInternalNumbers.CMValidPortBundleEntrySortableCollection* srx( SConfigStore.SInternalNumbers.CMValidPortBundleEntrySortableCollection* o, SConfigStore.SInternalNumbers.CMValidPortBundleEntrySortableCollection* r ) {
		// The casts change only the static pointer type. No conversion or runtime check happens,
		// so akgb receives exactly the addresses the caller passed, in the same order: o first,
		// then r.
		akgb( (CMObject*)o, (CMObject*)r );
		// The result is o, not r and not anything from akgb. A caller writing x = srx(x, y) keeps
		// x and gets it back already typed as CMValidPortBundleEntrySortableCollection*, with no
		// cast back from CMObject* needed.
		return ( o );
	}
	/// <summary>
	/// The typed signature means a CMValidPortBundleEntrySortableCollection* is rejected here at
	/// compile time. A direct call to akgb would accept either collection type.
	/// </summary>
	internal static unsafe SConfigStore.SInternalNumbers.CMValidPortBundlePrimaryCollection* ssa( SConfigStore.SInternalNumbers.CMValidPortBundlePrimaryCollection* o, SConfigStore.SInternalNumbers.CMValidPortBundlePrimaryCollection* r ) {
		akgb( (CMObject*)o, (CMObject*)r );
		// Nothing akgb returns is read. Whenever akgb returns normally, the result equals o, and
		// that includes the case where o is null.
		return ( o );
	}
	/// <summary>
	/// SInternalNumbers.CMInternalNumberEntry is a separate type from SUsers.CMInternalNumberEntry,
	/// which tky handles, even though the short names match. Each needs its own wrapper, and
	/// passing a pointer of one where the other is expected is a compile error.
	/// </summary>
	internal static unsafe SConfigStore.SInternalNumbers.CMInternalNumberEntry* ssd( SConfigStore.SInternalNumbers.CMInternalNumberEntry* o, SConfigStore.SInternalNumbers.CMInternalNumberEntry* r ) {
		// akgb runs before the return. Whatever it does to the objects behind o and r has
		// therefore already happened when the caller receives the pointer.
		akgb( (CMObject*)o, (CMObject*)r );
		return ( o );
	}
	/// <summary>
	/// Like tlb for SUsers, this takes a type named CMInternalNumberEntrySortableCollection, but
	/// the one from the SInternalNumbers namespace. Choose the wrapper by namespace, not by short
	/// name.
	/// </summary>
	internal static unsafe SConfigStore.SInternalNumbers.CMInternalNumberEntrySortableCollection* ssg( SConfigStore.SInternalNumbers.CMInternalNumberEntrySortableCollection* o, SConfigStore.SInternalNumbers.CMInternalNumberEntrySortableCollection* r ) {
		akgb( (CMObject*)o, (CMObject*)r );
		return ( o );
	}
	/// <summary>
	/// The entry, sortable collection and primary collection of this internal-number type each have
	/// a wrapper (ssd, ssg, ssj). Code at any of the three levels can therefore reach akgb without
	/// casting by hand.
	/// </summary>
	internal static unsafe SConfigStore.SInternalNumbers.CMInternalNumberPrimaryCollection* ssj( SConfigStore.SInternalNumbers.CMInternalNumberPrimaryCollection* o, SConfigStore.SInternalNumbers.CMInternalNumberPrimaryCollection* r ) {
		akgb( (CMObject*)o, (CMObject*)r );
		return ( o );
	}
	/// <summary>
	/// CMInternalNumberEnum is handled exactly like the entry and collection types. Its pointer is
	/// reinterpreted as CMObject* for akgb, and this wrapper gives it no special treatment.
	/// </summary>
	internal static unsafe SConfigStore.SInternalNumbers.CMInternalNumberEnum* ssm( SConfigStore.SInternalNumbers.CMInternalNumberEnum* o, SConfigStore.SInternalNumbers.CMInternalNumberEnum* r ) {
		// Both operands go through the same cast, so nothing in this wrapper can make o and r
		// differ in type. Any difference akgb sees comes from the objects at those addresses.
		akgb( (CMObject*)o, (CMObject*)r );
		return ( o );
	}
	/// <summary>
	/// Port public numbers use the Collection plus SortableCollection set (ssp, sss, ssv) rather
	/// than the PrimaryCollection set used by the internal-number types above.
	/// </summary>
	internal static unsafe SConfigStore.SInternalNumbers.CMPortPublicNumberEntry* ssp( SConfigStore.SInternalNumbers.CMPortPublicNumberEntry* o, SConfigStore.SInternalNumbers.CMPortPublicNumberEntry* r ) {
		akgb( (CMObject*)o, (CMObject*)r );
		// Example: with p and q both CMPortPublicNumberEntry*, ssp(p, q) calls akgb(p, q) and
		// evaluates to p. Writing ssp(q, p) gives akgb the pointers in the opposite order and
		// returns q.
		return ( o );
	}
	internal static unsafe SConfigStore.SInternalNumbers.CMPortPublicNumberEntryCollection* sss( SConfigStore.SInternalNumbers.CMPortPublicNumberEntryCollection* o, SConfigStore.SInternalNumbers.CMPortPublicNumberEntryCollection* r ) {
		// r is passed through unchanged and never inspected here. A null r, or an r equal to o,
		// reaches akgb exactly as given.
		akgb( (CMObject*)o, (CMObject*)r );
		return ( o );
	}
	internal static unsafe SConfigStore.SInternalNumbers.CMPortPublicNumberEntrySortableCollection* ssv( SConfigStore.SInternalNumbers.CMPortPublicNumberEntrySortableCollection* o, SConfigStore.SInternalNumbers.CMPortPublicNumberEntrySortableCollection* r ) {
		akgb( (CMObject*)o, (CMObject*)r );
		return ( o );
	}
	/// <summary>
	/// From here on come the SUsers types. Every method keeps the same three steps (cast both, call
	/// akgb, return o), so only the pointer type differs from one method to the next.
	/// </summary>
	internal static unsafe SConfigStore.SUsers.CMUserSituationEntry* tib( SConfigStore.SUsers.CMUserSituationEntry* o, SConfigStore.SUsers.CMUserSituationEntry* r ) {
		akgb( (CMObject*)o, (CMObject*)r );
		// Because the return type equals the parameter type, calls can nest. In tib(tib(a, b), c),
		// the inner call returns a, so the outer call passes a and c to akgb and again returns a.
		return ( o );
	}
	/// <summary>
	/// Collection-level wrapper for user situation entries. It is kept apart from tib so that an
	/// entry pointer cannot be handed in where a collection is meant.
	/// </summary>
	internal static unsafe SConfigStore.SUsers.CMUserSituationEntryCollection* tie( SConfigStore.SUsers.CMUserSituationEntryCollection* o, SConfigStore.SUsers.CMUserSituationEntryCollection* r ) {
		akgb( (CMObject*)o, (CMObject*)r );
		return ( o );
	}
	/// <summary>
	/// Sortable user situation collections have their own wrapper. The sortable and plain
	/// collection types are different pointer types, so neither can be passed to the other's
	/// method.
	/// </summary>
	internal static unsafe SConfigStore.SUsers.CMUserSituationEntrySortableCollection* tih( SConfigStore.SUsers.CMUserSituationEntrySortableCollection* o, SConfigStore.SUsers.CMUserSituationEntrySortableCollection* r ) {
		akgb( (CMObject*)o, (CMObject*)r );
		return ( o );
	}
	/// <summary>
	/// Callers must be in an unsafe context to use this or any wrapper here, because the parameters
	/// and the return value are pointer types.
	/// </summary>
	internal static unsafe SConfigStore.SUsers.CMUserFileNameEntry* tik( SConfigStore.SUsers.CMUserFileNameEntry* o, SConfigStore.SUsers.CMUserFileNameEntry* r ) {
		akgb( (CMObject*)o, (CMObject*)r );
		return ( o );
	}
	/// <summary>
	/// Static with no fields touched, this method keeps no state between calls. Two calls with the
	/// same arguments hand akgb the same addresses.
	/// </summary>
	internal static unsafe SConfigStore.SUsers.CMUserFileNameEntryCollection* tin( SConfigStore.SUsers.CMUserFileNameEntryCollection* o, SConfigStore.SUsers.CMUserFileNameEntryCollection* r ) {
		akgb( (CMObject*)o, (CMObject*)r );
		return ( o );
	}
	internal static unsafe SConfigStore.SUsers.CMUserFileNameEntrySortableCollection* tiq( SConfigStore.SUsers.CMUserFileNameEntrySortableCollection* o, SConfigStore.SUsers.CMUserFileNameEntrySortableCollection* r ) {
		akgb( (CMObject*)o, (CMObject*)r );
		return ( o );
	}
	/// <summary>
	/// Redial items have the full Entry, Collection and SortableCollection trio (tit, tiw, tiz).
	/// Each accepts only its own level.
	/// </summary>
	internal static unsafe SConfigStore.SUsers.CMRedialItemEntry* tit( SConfigStore.SUsers.CMRedialItemEntry* o, SConfigStore.SUsers.CMRedialItemEntry* r ) {
		akgb( (CMObject*)o, (CMObject*)r );
		return ( o );
	}
	internal static unsafe SConfigStore.SUsers.CMRedialItemEntryCollection* tiw( SConfigStore.SUsers.CMRedialItemEntryCollection* o, SConfigStore.SUsers.CMRedialItemEntryCollection* r ) {
		// The cast is required, not cosmetic. C# has no implicit conversion from one typed pointer
		// to another, so without it the call to akgb would not compile.
		akgb( (CMObject*)o, (CMObject*)r );
		return ( o );
	}
	internal static unsafe SConfigStore.SUsers.CMRedialItemEntrySortableCollection* tiz( SConfigStore.SUsers.CMRedialItemEntrySortableCollection* o, SConfigStore.SUsers.CMRedialItemEntrySortableCollection* r ) {
		akgb( (CMObject*)o, (CMObject*)r );
		return ( o );
	}
	/// <summary>
	/// The phone call list uses a PrimaryCollection wrapper (tjf) in place of a plain Collection
	/// one. Its sortable variant follows in tji.
	/// </summary>
	internal static unsafe SConfigStore.SUsers.CMUserPhoneCallListEntry* tjc( SConfigStore.SUsers.CMUserPhoneCallListEntry* o, SConfigStore.SUsers.CMUserPhoneCallListEntry* r ) {
		akgb( (CMObject*)o, (CMObject*)r );
		return ( o );
	}
	internal static unsafe SConfigStore.SUsers.CMUserPhoneCallListPrimaryCollection* tjf( SConfigStore.SUsers.CMUserPhoneCallListPrimaryCollection* o, SConfigStore.SUsers.CMUserPhoneCallListPrimaryCollection* r ) {
		akgb( (CMObject*)o, (CMObject*)r );
		return ( o );
	}
	internal static unsafe SConfigStore.SUsers.CMUserPhoneCallListEntrySortableCollection* tji( SConfigStore.SUsers.CMUserPhoneCallListEntrySortableCollection* o, SConfigStore.SUsers.CMUserPhoneCallListEntrySortableCollection* r ) {
		akgb( (CMObject*)o, (CMObject*)r );
		return ( o );
	}
	/// <summary>
	/// For callback requests, the sortable wrapper (tjo) comes before the primary one (tjr). The
	/// order has no effect, because each method is independent and shares nothing with the others.
	/// </summary>
	internal static unsafe SConfigStore.SUsers.CMUserPhoneCallbackRequestEntry* tjl( SConfigStore.SUsers.CMUserPhoneCallbackRequestEntry* o, SConfigStore.SUsers.CMUserPhoneCallbackRequestEntry* r ) {
		akgb( (CMObject*)o, (CMObject*)r );
		return ( o );
	}
	internal static unsafe SConfigStore.SUsers.CMUserPhoneCallbackRequestEntrySortableCollection* tjo( SConfigStore.SUsers.CMUserPhoneCallbackRequestEntrySortableCollection* o, SConfigStore.SUsers.CMUserPhoneCallbackRequestEntrySortableCollection* r ) {
		akgb( (CMObject*)o, (CMObject*)r );
		return ( o );
	}
	internal static unsafe SConfigStore.SUsers.CMUserPhoneCallbackRequestPrimaryCollection* tjr( SConfigStore.SUsers.CMUserPhoneCallbackRequestPrimaryCollection* o, SConfigStore.SUsers.CMUserPhoneCallbackRequestPrimaryCollection* r ) {
		akgb( (CMObject*)o, (CMObject*)r );
		return ( o );
	}
	/// <summary>
	/// Phone book entries, their collection and their sortable collection are wrapped by tju, tjx
	/// and tka. Each pair of arguments must come from the same level.
	/// </summary>
	internal static unsafe SConfigStore.SUsers.CMPhoneBookEntry* tju( SConfigStore.SUsers.CMPhoneBookEntry* o, SConfigStore.SUsers.CMPhoneBookEntry* r ) {
		akgb( (CMObject*)o, (CMObject*)r );
		return ( o );
	}
	internal static unsafe SConfigStore.SUsers.CMPhoneBookEntryCollection* tjx( SConfigStore.SUsers.CMPhoneBookEntryCollection* o, SConfigStore.SUsers.CMPhoneBookEntryCollection* r ) {
		// Example: for collections c1 and c2, tjx(c1, c2) is the same call to akgb as
		// akgb((CMObject*)c1, (CMObject*)c2). The only difference is that the result comes back as
		// CMPhoneBookEntryCollection* c1.
		akgb( (CMObject*)o, (CMObject*)r );
		return ( o );
	}
	internal static unsafe SConfigStore.SUsers.CMPhoneBookEntrySortableCollection* tka( SConfigStore.SUsers.CMPhoneBookEntrySortableCollection* o, SConfigStore.SUsers.CMPhoneBookEntrySortableCollection* r ) {
		akgb( (CMObject*)o, (CMObject*)r );
		return ( o );
	}
	/// <summary>
	/// User NT account entries follow the three-level pattern. The wrapper adds no check of its own
	/// on the account data; it only narrows what the compiler lets through.
	/// </summary>
	internal static unsafe SConfigStore.SUsers.CMUserNTAccountEntry* tkd( SConfigStore.SUsers.CMUserNTAccountEntry* o, SConfigStore.SUsers.CMUserNTAccountEntry* r ) {
		akgb( (CMObject*)o, (CMObject*)r );
		return ( o );
	}
	internal static unsafe SConfigStore.SUsers.CMUserNTAccountEntryCollection* tkg( SConfigStore.SUsers.CMUserNTAccountEntryCollection* o, SConfigStore.SUsers.CMUserNTAccountEntryCollection* r ) {
		akgb( (CMObject*)o, (CMObject*)r );
		return ( o );
	}
	internal static unsafe SConfigStore.SUsers.CMUserNTAccountEntrySortableCollection* tkj( SConfigStore.SUsers.CMUserNTAccountEntrySortableCollection* o, SConfigStore.SUsers.CMUserNTAccountEntrySortableCollection* r ) {
		akgb( (CMObject*)o, (CMObject*)r );
		return ( o );
	}
	/// <summary>
	/// Signal relation entries: entry, collection and sortable collection are handled by tkm, tkp
	/// and tks respectively.
	/// </summary>
	internal static unsafe SConfigStore.SUsers.CMSignalRelationEntry* tkm( SConfigStore.SUsers.CMSignalRelationEntry* o, SConfigStore.SUsers.CMSignalRelationEntry* r ) {
		akgb( (CMObject*)o, (CMObject*)r );
		return ( o );
	}
	internal static unsafe SConfigStore.SUsers.CMSignalRelationEntryCollection* tkp( SConfigStore.SUsers.CMSignalRelationEntryCollection* o, SConfigStore.SUsers.CMSignalRelationEntryCollection* r ) {
		akgb( (CMObject*)o, (CMObject*)r );
		return ( o );
	}
	internal static unsafe SConfigStore.SUsers.CMSignalRelationEntrySortableCollection* tks( SConfigStore.SUsers.CMSignalRelationEntrySortableCollection* o, SConfigStore.SUsers.CMSignalRelationEntrySortableCollection* r ) {
		akgb( (CMObject*)o, (CMObject*)r );
		return ( o );
	}
	/// <summary>
	/// Here the Collection wrapper (tkv) comes before the Entry wrapper (tky). As elsewhere, each
	/// takes two pointers of its own type only.
	/// </summary>
	internal static unsafe SConfigStore.SUsers.CMInternalNumberEntryCollection* tkv( SConfigStore.SUsers.CMInternalNumberEntryCollection* o, SConfigStore.SUsers.CMInternalNumberEntryCollection* r ) {
		akgb( (CMObject*)o, (CMObject*)r );
		return ( o );
	}
	/// <summary>
	/// Takes SUsers.CMInternalNumberEntry*. An SInternalNumbers.CMInternalNumberEntry* will not
	/// compile here, so use ssd for that type.
	/// </summary>
	internal static unsafe SConfigStore.SUsers.CMInternalNumberEntry* tky( SConfigStore.SUsers.CMInternalNumberEntry* o, SConfigStore.SUsers.CMInternalNumberEntry* r ) {
		akgb( (CMObject*)o, (CMObject*)r );
		return ( o );
	}
	/// <summary>
	/// Pairs with ssg in the same way tky pairs with ssd: same short name, different namespace,
	/// separate type and separate wrapper.
	/// </summary>
	internal static unsafe SConfigStore.SUsers.CMInternalNumberEntrySortableCollection* tlb( SConfigStore.SUsers.CMInternalNumberEntrySortableCollection* o, SConfigStore.SUsers.CMInternalNumberEntrySortableCollection* r ) {
		akgb( (CMObject*)o, (CMObject*)r );
		return ( o );
	}
	/// <summary>
	/// Membership entries get entry, collection and sortable collection wrappers (tle, tlh, tlk).
	/// </summary>
	internal static unsafe SConfigStore.SUsers.CMMembershipEntry* tle( SConfigStore.SUsers.CMMembershipEntry* o, SConfigStore.SUsers.CMMembershipEntry* r ) {
		akgb( (CMObject*)o, (CMObject*)r );
		return ( o );
	}
	internal static unsafe SConfigStore.SUsers.CMMembershipEntryCollection* tlh( SConfigStore.SUsers.CMMembershipEntryCollection* o, SConfigStore.SUsers.CMMembershipEntryCollection* r ) {
		// Both pointers are passed by value. akgb can act on the memory they point to, but it
		// cannot change which address this method returns.
		akgb( (CMObject*)o, (CMObject*)r );
		return ( o );
	}
	internal static unsafe SConfigStore.SUsers.CMMembershipEntrySortableCollection* tlk( SConfigStore.SUsers.CMMembershipEntrySortableCollection* o, SConfigStore.SUsers.CMMembershipEntrySortableCollection* r ) {
		akgb( (CMObject*)o, (CMObject*)r );
		return ( o );
	}
	/// <summary>
	/// Current user device entries follow the same pattern (tln, tlq, tlt). Nothing here depends on
	/// how a device entry is laid out beyond the reinterpretation as CMObject*.
	/// </summary>
	internal static unsafe SConfigStore.SUsers.CMCurrentUserDeviceEntry* tln( SConfigStore.SUsers.CMCurrentUserDeviceEntry* o, SConfigStore.SUsers.CMCurrentUserDeviceEntry* r ) {
		akgb( (CMObject*)o, (CMObject*)r );
		return ( o );
	}
	internal static unsafe SConfigStore.SUsers.CMCurrentUserDeviceEntryCollection* tlq( SConfigStore.SUsers.CMCurrentUserDeviceEntryCollection* o, SConfigStore.SUsers.CMCurrentUserDeviceEntryCollection* r ) {
		akgb( (CMObject*)o, (CMObject*)r );
		return ( o );
	}
	internal static unsafe SConfigStore.SUsers.CMCurrentUserDeviceEntrySortableCollection* tlt( SConfigStore.SUsers.CMCurrentUserDeviceEntrySortableCollection* o, SConfigStore.SUsers.CMCurrentUserDeviceEntrySortableCollection* r ) {
		akgb( (CMObject*)o, (CMObject*)r );
		return ( o );
	}
	/// <summary>
	/// Parallel call entries: tlw, tlz and tmc, one wrapper per level.
	/// </summary>
	internal static unsafe SConfigStore.SUsers.CMParallelCallEntry* tlw( SConfigStore.SUsers.CMParallelCallEntry* o, SConfigStore.SUsers.CMParallelCallEntry* r ) {
		akgb( (CMObject*)o, (CMObject*)r );
		return ( o );
	}
	internal static unsafe SConfigStore.SUsers.CMParallelCallEntryCollection* tlz( SConfigStore.SUsers.CMParallelCallEntryCollection* o, SConfigStore.SUsers.CMParallelCallEntryCollection* r ) {
		akgb( (CMObject*)o, (CMObject*)r );
		return ( o );
	}
	internal static unsafe SConfigStore.SUsers.CMParallelCallEntrySortableCollection* tmc( SConfigStore.SUsers.CMParallelCallEntrySortableCollection* o, SConfigStore.SUsers.CMParallelCallEntrySortableCollection* r ) {
		akgb( (CMObject*)o, (CMObject*)r );
		return ( o );
	}
	/// <summary>
	/// User intrusion number entries, collections and sortable collections: tmf, tmi and tml.
	/// </summary>
	internal static unsafe SConfigStore.SUsers.CMUserIntrusionNumberEntry* tmf( SConfigStore.SUsers.CMUserIntrusionNumberEntry* o, SConfigStore.SUsers.CMUserIntrusionNumberEntry* r ) {
		akgb( (CMObject*)o, (CMObject*)r );
		return ( o );
	}
	internal static unsafe SConfigStore.SUsers.CMUserIntrusionNumberEntryCollection* tmi( SConfigStore.SUsers.CMUserIntrusionNumberEntryCollection* o, SConfigStore.SUsers.CMUserIntrusionNumberEntryCollection* r ) {
		akgb( (CMObject*)o, (CMObject*)r );
		return ( o );
	}
	internal static unsafe SConfigStore.SUsers.CMUserIntrusionNumberEntrySortableCollection* tml( SConfigStore.SUsers.CMUserIntrusionNumberEntrySortableCollection* o, SConfigStore.SUsers.CMUserIntrusionNumberEntrySortableCollection* r ) {
		akgb( (CMObject*)o, (CMObject*)r );
		return ( o );
	}
	/// <summary>
	/// Substituted number entries follow the same pattern (tmo, tmr, tmu).
	/// </summary>
	internal static unsafe SConfigStore.SUsers.CMSubstitutedNumberEntry* tmo( SConfigStore.SUsers.CMSubstitutedNumberEntry* o, SConfigStore.SUsers.CMSubstitutedNumberEntry* r ) {
		akgb( (CMObject*)o, (CMObject*)r );
		return ( o );
	}
	internal static unsafe SConfigStore.SUsers.CMSubstitutedNumberEntryCollection* tmr( SConfigStore.SUsers.CMSubstitutedNumberEntryCollection* o, SConfigStore.SUsers.CMSubstitutedNumberEntryCollection* r ) {
		akgb( (CMObject*)o, (CMObject*)r );
		return ( o );
	}
	internal static unsafe SConfigStore.SUsers.CMSubstitutedNumberEntrySortableCollection* tmu( SConfigStore.SUsers.CMSubstitutedNumberEntrySortableCollection* o, SConfigStore.SUsers.CMSubstitutedNumberEntrySortableCollection* r ) {
		akgb( (CMObject*)o, (CMObject*)r );
		return ( o );
	}
	/// <summary>
	/// View types are wrapped the same way as stored entries. Nothing in the wrapper tells a
	/// PublicNumbersWithOwnersView pointer apart from any other CM type once it has been cast.
	/// </summary>
	internal static unsafe SConfigStore.SUsers.CMPublicNumbersWithOwnersViewEntry* tmx( SConfigStore.SUsers.CMPublicNumbersWithOwnersViewEntry* o, SConfigStore.SUsers.CMPublicNumbersWithOwnersViewEntry* r ) {
		akgb( (CMObject*)o, (CMObject*)r );
		return ( o );
	}
	/// <summary>
	/// The view's primary collection takes the place of a plain collection, matching the
	/// PrimaryCollection pattern used for users and call lists.
	/// </summary>
	internal static unsafe SConfigStore.SUsers.CMPublicNumbersWithOwnersViewPrimaryCollection* tna( SConfigStore.SUsers.CMPublicNumbersWithOwnersViewPrimaryCollection* o, SConfigStore.SUsers.CMPublicNumbersWithOwnersViewPrimaryCollection* r ) {
		akgb( (CMObject*)o, (CMObject*)r );
		return ( o );
	}
	internal static unsafe SConfigStore.SUsers.CMPublicNumbersWithOwnersViewEntrySortableCollection* tnd( SConfigStore.SUsers.CMPublicNumbersWithOwnersViewEntrySortableCollection* o, SConfigStore.SUsers.CMPublicNumbersWithOwnersViewEntrySortableCollection* r ) {
		akgb( (CMObject*)o, (CMObject*)r );
		return ( o );
	}
	/// <summary>
	/// The internal numbers view has its own entry type, separate from both CMInternalNumberEntry
	/// types. tng therefore cannot take either of them.
	/// </summary>
	internal static unsafe SConfigStore.SUsers.CMInternalNumbersWithOwnersViewEntry* tng( SConfigStore.SUsers.CMInternalNumbersWithOwnersViewEntry* o, SConfigStore.SUsers.CMInternalNumbersWithOwnersViewEntry* r ) {
		akgb( (CMObject*)o, (CMObject*)r );
		return ( o );
	}
	internal static unsafe SConfigStore.SUsers.CMInternalNumbersWithOwnersViewPrimaryCollection* tnj( SConfigStore.SUsers.CMInternalNumbersWithOwnersViewPrimaryCollection* o, SConfigStore.SUsers.CMInternalNumbersWithOwnersViewPrimaryCollection* r ) {
		akgb( (CMObject*)o, (CMObject*)r );
		return ( o );
	}
	/// <summary>
	/// Sortable collection of the internal numbers view. Example: tnm(s, s) passes the same address
	/// to akgb twice and returns s.
	/// </summary>
	internal static unsafe SConfigStore.SUsers.CMInternalNumbersWithOwnersViewEntrySortableCollection* tnm( SConfigStore.SUsers.CMInternalNumbersWithOwnersViewEntrySortableCollection* o, SConfigStore.SUsers.CMInternalNumbersWithOwnersViewEntrySortableCollection* r ) {
		akgb( (CMObject*)o, (CMObject*)r );
		return ( o );
	}
	/// <summary>
	/// Fax forwarding entries: tnp, tns and tnv, one per level.
	/// </summary>
	internal static unsafe SConfigStore.SUsers.CMFaxForwardingEntry* tnp( SConfigStore.SUsers.CMFaxForwardingEntry* o, SConfigStore.SUsers.CMFaxForwardingEntry* r ) {
		akgb( (CMObject*)o, (CMObject*)r );
		return ( o );
	}
	internal static unsafe SConfigStore.SUsers.CMFaxForwardingEntryCollection* tns( SConfigStore.SUsers.CMFaxForwardingEntryCollection* o, SConfigStore.SUsers.CMFaxForwardingEntryCollection* r ) {
		akgb( (CMObject*)o, (CMObject*)r );
		return ( o );
	}
	internal static unsafe SConfigStore.SUsers.CMFaxForwardingEntrySortableCollection* tnv( SConfigStore.SUsers.CMFaxForwardingEntrySortableCollection* o, SConfigStore.SUsers.CMFaxForwardingEntrySortableCollection* r ) {
		akgb( (CMObject*)o, (CMObject*)r );
		return ( o );
	}
	/// <summary>
	/// User email address entries: tny, tob and toe follow the same rule that o and r must share
	/// one type.
	/// </summary>
	internal static unsafe SConfigStore.SUsers.CMUserEmailAddressesEntry* tny( SConfigStore.SUsers.CMUserEmailAddressesEntry* o, SConfigStore.SUsers.CMUserEmailAddressesEntry* r ) {
		akgb( (CMObject*)o, (CMObject*)r );
		return ( o );
	}
	internal static unsafe SConfigStore.SUsers.CMUserEmailAddressesEntryCollection* tob( SConfigStore.SUsers.CMUserEmailAddressesEntryCollection* o, SConfigStore.SUsers.CMUserEmailAddressesEntryCollection* r ) {
		akgb( (CMObject*)o, (CMObject*)r );
		return ( o );
	}
	internal static unsafe SConfigStore.SUsers.CMUserEmailAddressesEntrySortableCollection* toe( SConfigStore.SUsers.CMUserEmailAddressesEntrySortableCollection* o, SConfigStore.SUsers.CMUserEmailAddressesEntrySortableCollection* r ) {
		akgb( (CMObject*)o, (CMObject*)r );
		return ( o );
	}
	/// <summary>
	/// CMUserEntry wrappers (toh, tok, ton, toq) cover the entry, primary collection, sortable
	/// collection and enum types of users.
	/// </summary>
	internal static unsafe SConfigStore.SUsers.CMUserEntry* toh( SConfigStore.SUsers.CMUserEntry* o, SConfigStore.SUsers.CMUserEntry* r ) {
		akgb( (CMObject*)o, (CMObject*)r );
		return ( o );
	}
	internal static unsafe SConfigStore.SUsers.CMUserPrimaryCollection* tok( SConfigStore.SUsers.CMUserPrimaryCollection* o, SConfigStore.SUsers.CMUserPrimaryCollection* r ) {
		akgb( (CMObject*)o, (CMObject*)r );
		return ( o );
	}
	internal static unsafe SConfigStore.SUsers.CMUserEntrySortableCollection* ton( SConfigStore.SUsers.CMUserEntrySortableCollection* o, SConfigStore.SUsers.CMUserEntrySortableCollection* r ) {
		akgb( (CMObject*)o, (CMObject*)r );
		return ( o );
	}
	/// <summary>
	/// CMUserEnum is a second Enum type passed the same way as CMInternalNumberEnum in ssm. Its
	/// pointer is reinterpreted as CMObject* like every other argument here.
	/// </summary>
	internal static unsafe SConfigStore.SUsers.CMUserEnum* toq( SConfigStore.SUsers.CMUserEnum* o, SConfigStore.SUsers.CMUserEnum* r ) {
		akgb( (CMObject*)o, (CMObject*)r );
		return ( o );
	}
	/// <summary>
	/// The SPortBundle types start here. The wrappers keep the identical cast-call-return shape, so
	/// moving a caller between namespaces only changes which wrapper it must name.
	/// </summary>
	internal static unsafe SConfigStore.SPortBundle.CMPortEntry* tot( SConfigStore.SPortBundle.CMPortEntry* o, SConfigStore.SPortBundle.CMPortEntry* r ) {
		akgb( (CMObject*)o, (CMObject*)r );
		return ( o );
	}
	internal static unsafe SConfigStore.SPortBundle.CMPortEntryCollection* tow( SConfigStore.SPortBundle.CMPortEntryCollection* o, SConfigStore.SPortBundle.CMPortEntryCollection* r ) {
		// Example: w = tow(a, b) leaves w == a after akgb(a, b) returns. Assigning to b instead
		// would need the arguments swapped, because r is never returned.
		akgb( (CMObject*)o, (CMObject*)r );
		return ( o );
	}
	internal static unsafe SConfigStore.SPortBundle.CMPortEntrySortableCollection* toz( SConfigStore.SPortBundle.CMPortEntrySortableCollection* o, SConfigStore.SPortBundle.CMPortEntrySortableCollection* r ) {
		akgb( (CMObject*)o, (CMObject*)r );
		return ( o );
	}
	/// <summary>
	/// Line-out number replacement entries have entry, collection and sortable collection wrappers
	/// (tpc, tpf, tpi).
	/// </summary>
	internal static unsafe SConfigStore.SPortBundle.CMPortBundleLineOutNumReplEntry* tpc( SConfigStore.SPortBundle.CMPortBundleLineOutNumReplEntry* o, SConfigStore.SPortBundle.CMPortBundleLineOutNumReplEntry* r ) {
		akgb( (CMObject*)o, (CMObject*)r );
		return ( o );
	}
	internal static unsafe SConfigStore.SPortBundle.CMPortBundleLineOutNumReplEntryCollection* tpf( SConfigStore.SPortBundle.CMPortBundleLineOutNumReplEntryCollection* o, SConfigStore.SPortBundle.CMPortBundleLineOutNumReplEntryCollection* r ) {
		akgb( (CMObject*)o, (CMObject*)r );
		return ( o );
	}
	internal static unsafe SConfigStore.SPortBundle.CMPortBundleLineOutNumReplEntrySortableCollection* tpi( SConfigStore.SPortBundle.CMPortBundleLineOutNumReplEntrySortableCollection* o, SConfigStore.SPortBundle.CMPortBundleLineOutNumReplEntrySortableCollection* r ) {
		akgb( (CMObject*)o, (CMObject*)r );
		return ( o );
	}
	/// <summary>
	/// Port number range entries are wrapped by tpl, tpo and tpr. The range values inside are never
	/// read here; only the pointers move.
	/// </summary>
	internal static unsafe SConfigStore.SPortBundle.CMPortNumberRangeEntry* tpl( SConfigStore.SPortBundle.CMPortNumberRangeEntry* o, SConfigStore.SPortBundle.CMPortNumberRangeEntry* r ) {
		akgb( (CMObject*)o, (CMObject*)r );
		return ( o );
	}
	internal static unsafe SConfigStore.SPortBundle.CMPortNumberRangeEntryCollection* tpo( SConfigStore.SPortBundle.CMPortNumberRangeEntryCollection* o, SConfigStore.SPortBundle.CMPortNumberRangeEntryCollection* r ) {
		akgb( (CMObject*)o, (CMObject*)r );
		return ( o );
	}
	internal static unsafe SConfigStore.SPortBundle.CMPortNumberRangeEntrySortableCollection* tpr( SConfigStore.SPortBundle.CMPortNumberRangeEntrySortableCollection* o, SConfigStore.SPortBundle.CMPortNumberRangeEntrySortableCollection* r ) {
		akgb( (CMObject*)o, (CMObject*)r );
		return ( o );
	}
	/// <summary>
	/// Routed number entries: tpu, tpx and tqa, one per level.
	/// </summary>
	internal static unsafe SConfigStore.SPortBundle.CMRoutedNumberEntry* tpu( SConfigStore.SPortBundle.CMRoutedNumberEntry* o, SConfigStore.SPortBundle.CMRoutedNumberEntry* r ) {
		akgb( (CMObject*)o, (CMObject*)r );
		return ( o );
	}
	internal static unsafe SConfigStore.SPortBundle.CMRoutedNumberEntryCollection* tpx( SConfigStore.SPortBundle.CMRoutedNumberEntryCollection* o, SConfigStore.SPortBundle.CMRoutedNumberEntryCollection* r ) {
		akgb( (CMObject*)o, (CMObject*)r );
		return ( o );
	}
	internal static unsafe SConfigStore.SPortBundle.CMRoutedNumberEntrySortableCollection* tqa( SConfigStore.SPortBundle.CMRoutedNumberEntrySortableCollection* o, SConfigStore.SPortBundle.CMRoutedNumberEntrySortableCollection* r ) {
		akgb( (CMObject*)o, (CMObject*)r );
		return ( o );
	}
	/// <summary>
	/// Time slice entries: tqd, tqg and tqj. As with all wrappers here, the pointers are passed
	/// without any bounds or content check.
	/// </summary>
	internal static unsafe SConfigStore.SPortBundle.CMTimeSliceEntry* tqd( SConfigStore.SPortBundle.CMTimeSliceEntry* o, SConfigStore.SPortBundle.CMTimeSliceEntry* r ) {
		akgb( (CMObject*)o, (CMObject*)r );
		return ( o );
	}
	internal static unsafe SConfigStore.SPortBundle.CMTimeSliceEntryCollection* tqg( SConfigStore.SPortBundle.CMTimeSliceEntryCollection* o, SConfigStore.SPortBundle.CMTimeSliceEntryCollection* r ) {
		akgb( (CMObject*)o, (CMObject*)r );
		return ( o );
	}
	internal static unsafe SConfigStore.SPortBundle.CMTimeSliceEntrySortableCollection* tqj( SConfigStore.SPortBundle.CMTimeSliceEntrySortableCollection* o, SConfigStore.SPortBundle.CMTimeSliceEntrySortableCollection* r ) {
		akgb( (CMObject*)o, (CMObject*)r );
		return ( o );
	}
	/// <summary>
	/// CMPortBundleEntry has four wrappers in a row: tqm for the entry, tqp for the enum, tqs for
	/// the primary collection and tqv for the sortable collection.
	/// </summary>
	internal static unsafe SConfigStore.SPortBundle.CMPortBundleEntry* tqm( SConfigStore.SPortBundle.CMPortBundleEntry* o, SConfigStore.SPortBundle.CMPortBundleEntry* r ) {
		akgb( (CMObject*)o, (CMObject*)r );
		return ( o );
	}
	internal static unsafe SConfigStore.SPortBundle.CMPortBundleEnum* tqp( SConfigStore.SPortBundle.CMPortBundleEnum* o, SConfigStore.SPortBundle.CMPortBundleEnum* r ) {
		// The enum pointer is cast to CMObject* exactly like the entry pointer one method above,
		// so akgb receives both kinds in the same form.
		akgb( (CMObject*)o, (CMObject*)r );
		return ( o );
	}
	internal static unsafe SConfigStore.SPortBundle.CMPortBundlePrimaryCollection* tqs( SConfigStore.SPortBundle.CMPortBundlePrimaryCollection* o, SConfigStore.SPortBundle.CMPortBundlePrimaryCollection* r ) {
		akgb( (CMObject*)o, (CMObject*)r );
		return ( o );
	}
	internal static unsafe SConfigStore.SPortBundle.CMPortBundleEntrySortableCollection* tqv( SConfigStore.SPortBundle.CMPortBundleEntrySortableCollection* o, SConfigStore.SPortBundle.CMPortBundleEntrySortableCollection* r ) {
		akgb( (CMObject*)o, (CMObject*)r );
		return ( o );
	}
	/// <summary>
	/// Port bundle parameter entries are wrapped by tqy, trb and tre. They are distinct from the
	/// per-port parameter types handled by trh, trk and trn.
	/// </summary>
	internal static unsafe SConfigStore.SPortBundle.CMPortBundleParameterEntry* tqy( SConfigStore.SPortBundle.CMPortBundleParameterEntry* o, SConfigStore.SPortBundle.CMPortBundleParameterEntry* r ) {
		akgb( (CMObject*)o, (CMObject*)r );
		return ( o );
	}
	internal static unsafe SConfigStore.SPortBundle.CMPortBundleParameterEntryCollection* trb( SConfigStore.SPortBundle.CMPortBundleParameterEntryCollection* o, SConfigStore.SPortBundle.CMPortBundleParameterEntryCollection* r ) {
		akgb( (CMObject*)o, (CMObject*)r );
		return ( o );
	}
	internal static unsafe SConfigStore.SPortBundle.CMPortBundleParameterEntrySortableCollection* tre( SConfigStore.SPortBundle.CMPortBundleParameterEntrySortableCollection* o, SConfigStore.SPortBundle.CMPortBundleParameterEntrySortableCollection* r ) {
		akgb( (CMObject*)o, (CMObject*)r );
		return ( o );
	}
	/// <summary>
	/// Per-port parameter entries have their own types. A CMPortBundleParameterEntry* is rejected
	/// here even though both would be acceptable to akgb once cast.
	/// </summary>
	internal static unsafe SConfigStore.SPortBundle.CMPortParameterEntry* trh( SConfigStore.SPortBundle.CMPortParameterEntry* o, SConfigStore.SPortBundle.CMPortParameterEntry* r ) {
		akgb( (CMObject*)o, (CMObject*)r );
		return ( o );
	}
	internal static unsafe SConfigStore.SPortBundle.CMPortParameterEntryCollection* trk( SConfigStore.SPortBundle.CMPortParameterEntryCollection* o, SConfigStore.SPortBundle.CMPortParameterEntryCollection* r ) {
		akgb( (CMObject*)o, (CMObject*)r );
		return ( o );
	}
	internal static unsafe SConfigStore.SPortBundle.CMPortParameterEntrySortableCollection* trn( SConfigStore.SPortBundle.CMPortParameterEntrySortableCollection* o, SConfigStore.SPortBundle.CMPortParameterEntrySortableCollection* r ) {
		akgb( (CMObject*)o, (CMObject*)r );
		return ( o );
	}
	/// <summary>
	/// Provider profile entries use the PrimaryCollection pattern (trq, trt, trw) rather than a
	/// plain collection.
	/// </summary>
	internal static unsafe SConfigStore.SPortBundle.CMProviderProfileEntry* trq( SConfigStore.SPortBundle.CMProviderProfileEntry* o, SConfigStore.SPortBundle.CMProviderProfileEntry* r ) {
		akgb( (CMObject*)o, (CMObject*)r );
		return ( o );
	}
	internal static unsafe SConfigStore.SPortBundle.CMProviderProfilePrimaryCollection* trt( SConfigStore.SPortBundle.CMProviderProfilePrimaryCollection* o, SConfigStore.SPortBundle.CMProviderProfilePrimaryCollection* r ) {
		akgb( (CMObject*)o, (CMObject*)r );
		return ( o );
	}
	internal static unsafe SConfigStore.SPortBundle.CMProviderProfileEntrySortableCollection* trw( SConfigStore.SPortBundle.CMProviderProfileEntrySortableCollection* o, SConfigStore.SPortBundle.CMProviderProfileEntrySortableCollection* r ) {
		akgb( (CMObject*)o, (CMObject*)r );
		return ( o );
	}
	/// <summary>
	/// Number profile entries have entry and primary collection wrappers (tsa, tsd), built the same
	/// way as the rest.
	/// </summary>
	internal static unsafe SConfigStore.SPortBundle.CMNumberProfileEntry* tsa( SConfigStore.SPortBundle.CMNumberProfileEntry* o, SConfigStore.SPortBundle.CMNumberProfileEntry* r ) {
		akgb( (CMObject*)o, (CMObject*)r );
		return ( o );
	}
	internal static unsafe SConfigStore.SPortBundle.CMNumberProfilePrimaryCollection* tsd( SConfigStore.SPortBundle.CMNumberProfilePrimaryCollection* o, SConfigStore.SPortBundle.CMNumberProfilePrimaryCollection* r ) {
		akgb( (CMObject*)o, (CMObject*)r );
		// As in every method above, the return hands back o typed as the caller's own pointer
		// type, whatever akgb did.
		return ( o );
	}
}
