/*
 * A serializable record of one level's score, stars, lock state, type, solution and name, stored
 * in public fields marked as XML attributes and wrapped by virtual properties.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;
using System.Xml;

[System.Serializable]
public class Level
{

		[XmlAttribute ("score")]
		public int _score;
		[XmlAttribute ("stars")]
		public int _stars;
		[XmlAttribute ("locked")]
		public bool _locked;
		[XmlAttribute ("type")]
		public int _type;
		[XmlAttribute ("solution")]
		public int[] _solution;
		[XmlAttribute ("name")]
		public string _levelName;


		public virtual int score {
				get{ return _score;}
				set {_score = value;}
		}

		public virtual bool locked {
				get{ return _locked;}
				set {_locked = value;}
		}

		public virtual int stars {
				get{ return _stars;}
				set {_stars = value;}
		}

		/// <summary>
		/// Has only a getter, so the type can be changed only through _type.
		/// </summary>
		public virtual int type {
				get{ return _type;}
		
		}
		public virtual int[] solution {
				get{ return _solution;}
				// Stores the caller's own array, so later changes to that array show up here. A
				// null value throws at value.Length.
				set {_solution = new int[value.Length]; _solution = value;}
		}

		public virtual string levelName {
				get{ return _levelName;}
				set {_levelName = value;}
		}

}
