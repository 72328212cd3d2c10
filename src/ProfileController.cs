using Sfs2X;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using UnityEngine;
using UnityEngine.UI;

// A Controller contains ViewModel commands and methods much like 
// traditional controller classes, however these operate on a view-model
// instead of directly with the view itself.
//
//
// IMPORTANT!
// - This artifact was generated, control of the OverWrite property belongs to the user
// - Changes made to this file WILL not be overwritten unless OverWrite is enabled
public class ProfileController : ProfileControllerBase
{
	// Called When Initializing a View for the first time
	public override void InitializeProfile(ProfileViewModel profile)
	{
		
	}
}
