/*
 * Serializable user profile holding name, email and birthday strings, all null until assigned.
 */
using System;
using UnityEngine;

namespace Models
{
    [Serializable]
    public class UserProfileModel
    {
        public UserProfileModel()
        {
        }

        public string name { get; set; }

        public string email { get; set; }

        public string birthday { get; set; }
    }
}
