/*
 * Checks Module1.toh on two CMUserEntry values by pointer: it copies the second entry's Base
 * fields into the first and returns the pointer to the first.
 */
using Xunit;

namespace Tests
{
    public class PartTests
    {
        [Fact]
        public unsafe void Wrapper_CopiesBaseOfSecondIntoFirst_AndReturnsFirst()
        {
            var o = new SConfigStore.SUsers.CMUserEntry();
            var r = new SConfigStore.SUsers.CMUserEntry();
            r.Base.Id = 7;
            r.Base.State = 3;

            Assert.True(Module1.toh(&o, &r) == &o);
            Assert.Equal(7, o.Base.Id);
            Assert.Equal(3, o.Base.State);
        }
    }
}
