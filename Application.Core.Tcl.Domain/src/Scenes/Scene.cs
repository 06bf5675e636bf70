/*
 * Named scene whose Actions start as an empty list, so a new scene yields an empty action body.
 */
using Application.Core.Tcl.Domain.Actions;
using System.Collections.Generic;

namespace Application.Core.Tcl.Domain.Scenes
{
	public class Scene : IScene
	{
		public IEnumerable<Action> Actions { get; set; }

		public string Name { get; set; }

		public Scene()
		{
			Actions = new List<Action>();
		}
	}
}
